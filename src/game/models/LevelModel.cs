/*
 * Stores the loaded level's GameObject and its GameLevels.LevelName for code that works through
 * ILevelModel.
 */
using UnityEngine;
using torverix.game.config;

namespace torverix.game.models {
    class LevelModel : ILevelModel {

        public LevelModel() {
			
        }

        public GameObject LevelGameObject { get; set; }

        public GameLevels.LevelName LevelName { get; set; }
    }
}
