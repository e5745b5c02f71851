/*
 * Restarts the game: it stops all sounds, removes the RaceView bound under RACE, then dispatches
 * LoadContextSignal for the GAME screen with false.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using torverix.cross.config;
using torverix.game.config;
using torverix.common;
using strange.extensions.injector.api;
using torverix.game.views;

namespace torverix.game.controllers
{
    public class ReloadGameCommand : Command
    {
        [Inject]
        public StopAllSoundSignal stopAllSoundSignal { get; set; }

        [Inject]
        public LoadContextSignal loadContextSignal { get; set; }

        public override void Execute()
        {
            stopAllSoundSignal.Dispatch();
            // The old RaceView binding is removed before the GAME context is loaded again.
            injectionBinder.Unbind<RaceView>(GameElements.RACE);
            loadContextSignal.Dispatch(CommonScreens.GAME, false);
        }
    }
}
