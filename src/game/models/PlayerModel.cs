/*
 * Keeps the player's car configuration and a boost amount that starts at 100.
 */
using UnityEngine;

namespace torverix.game.models {
	public class PlayerModel : IPlayerModel {
        private CarConfigModel carConfig;

        private float boost = 100f;

		public PlayerModel() {
			
		}

        public float Boost { 
            get { return boost; } 
            // The setter clamps to the range 0 to 100: setting 150 stores 100 and setting -5
            // stores 0.
            set {
                boost = value;
                if (boost < 0) {
                    boost = 0;
                } else if (boost > 100) {
                    boost = 100;
                }
            }
        }

        public CarConfigModel CarConfig { get { return carConfig; } set { carConfig = value; } }
    }
}
