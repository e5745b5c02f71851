/*
 * Contract pairing a GameLevels.LevelName with a Unity GameObject for the level, both readable and
 * settable.
 */
using torverix.game.config;
using UnityEngine;

namespace torverix.game.models
{
    public interface ILevelModel
    {
        GameLevels.LevelName LevelName
        {
            get;
            set;
        }

        GameObject LevelGameObject
        {
            get;
            set;
        }
    }
}
