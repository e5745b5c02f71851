/*
 * Signal with no payload, raised when a level starts; its constructor adds no behaviour.
 */
using torverix.cross.config;
using torverix.game.controllers;
using torverix.cross.utils;
using torverix.game.models;
using strange.extensions.signal.impl;

namespace torverix.game.config
{
    public class LevelStartedSignal : Signal
    {
        public LevelStartedSignal() { }
    }
}
