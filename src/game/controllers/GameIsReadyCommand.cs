/*
 * Switches from loading to play: it stops current sounds, removes the loading view, starts the
 * game music with the flag set to true, logs, and only then announces the game as fully ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using strange.extensions.injector.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;

using torverix.cross.config;
using torverix.cross.models;
using torverix.game.config;
using torverix.common;


namespace torverix.game.controllers
{
    public class GameIsReadyCommand : Command
    {

        [Inject]
        public GameIsFullyReadySignal gameIsFullyReadySignal { get; set; }

        [Inject]
        public RemoveLoadingViewSignal removeLoadingViewSignal { get; set; }

        [Inject]
        public StopAllSoundSignal stopAllSoundSignal { get; set; }

        [Inject]
        public PlaySoundSignal playSoundSignal { get; set; }

        public override void Execute()
        {
            stopAllSoundSignal.Dispatch();
            removeLoadingViewSignal.Dispatch();
            playSoundSignal.Dispatch(torverix.cross.config.CrossSounds.GAME_MUSIC, true);
            Debug.Log("Game is ready");
            // Dispatched last, so its listeners run after the loading view removal and the music
            // start have already been dispatched.
            gameIsFullyReadySignal.Dispatch();
        }
    }
}
