/*
 * Sends the round-terminated, game-over and round-start signals straight to the matching TimeView
 * handlers. Listeners are added when the mediator is registered and removed when it is removed, so
 * the view reacts only while this mediator is registered.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using torverix.cross.controllers;
using torverix.game.config;

namespace torverix.game.views
{
    public class TimeMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public TimeView view { get; set; }

        [Inject]
        public RoundTerminatedSignal roundTerminatedSignal { get; set; }

        [Inject]
        public GameOverSignal gameOverSignal { get; set; }

        [Inject]
        public StartRoundSignal startRoundSignal { get; set; }

        public override void OnRegister()
        {
            this.roundTerminatedSignal.AddListener(this.view.OnRoundTerminated);
            this.gameOverSignal.AddListener(this.view.OnGameOver);
            this.startRoundSignal.AddListener(this.view.OnStartRound);
        }

        public override void OnRemove()
        {
            this.roundTerminatedSignal.RemoveListener(this.view.OnRoundTerminated);
            this.gameOverSignal.RemoveListener(this.view.OnGameOver);
            this.startRoundSignal.RemoveListener(this.view.OnStartRound);

        }
    }
}
