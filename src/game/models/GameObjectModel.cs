/*
 * Groups what is known about one spawned game element: its network data, its GameElementType, a
 * resource string and an active flag.
 */
using UnityEngine;
using torverix.game.config;

namespace torverix.game.models {
    public class GameObjectModel {
        public GameObjectModel() {
            
        }

        /// <summary>
        /// active is true when omitted. The parameterless constructor leaves networkObject and
        /// resource null and active false.
        /// </summary>
        public GameObjectModel(NetworkObjectModel nom, GameElementType type, string res, bool active = true) {
			networkObject = nom;
			this.type = type;
			this.active = active;
            resource = res;
        }
		
        public NetworkObjectModel networkObject { get; set; }
		public GameElementType type { get; set; }
		public bool active { get; set; }
        public string resource { get; set; }
    }
}
