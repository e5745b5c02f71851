/*
 * Carries the level name, road and road objects that LoadLevelCommand receives as levelToLoad,
 * road and roadObjects.
 */
using torverix.cross.config;
using torverix.game.controllers;
using torverix.cross.utils;
using torverix.game.models;
using strange.extensions.signal.impl;

namespace torverix.game.config
{
    public class LoadLevelSignal : Signal<GameLevels.LevelName, Road, GameObjectModel[]>
    {
        public LoadLevelSignal() { }
    }
}
