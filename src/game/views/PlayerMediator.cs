/*
 * Connects the local player's view to the rest of the game. Button and axis input signals go
 * straight to the view's handlers. The view's events become game signals: a border hit fires an
 * explosion, game over and a crash sound; periodic transform updates are sent on; boost use and
 * regeneration dispatch their signals and start or stop the acceleration sound. boostActivated
 * records whether a boost is already running.
 */
using torverix.common;
using torverix.cross.config;
using torverix.cross.controllers;
using torverix.game.config;
using UnityEngine;
using strange.extensions.signal.impl;

namespace torverix.game.views
{
    public class PlayerMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public PlayerView view { get; set; }

        [Inject]
        public InputButtonSignal inputButtonSignal { get; set; }

        [Inject]
        public InputAxisSignal inputAxisSignal { get; set; }

        [Inject]
        public GameOverSignal gameOverSignal { get; set; }

        [Inject]
        public SendPlayerUpdateSignal sendPlayerUpdateSignal { get; set; }

        [Inject]
        public ActivateBoostSignal activateBoostSignal { get; set; }

        [Inject]
        public RegenerateBoostSignal regenerateBoostSignal { get; set; }

        [Inject]
        public CarExplosionSignal carExplosionSignal { get; set; }
        
        [Inject] 
        public PlaySoundSignal playSoundSignal { get; set; }

        [Inject] 
        public StopSoundSignal stopSoundSignal { get; set; }

        private const int DELTA_TO_PLAY = 2000; // ms
        
        private bool boostActivated;
        private long lastActivated;
        
        public override void OnRegister()
        {
            this.inputButtonSignal.AddListener(this.view.OnButtonPressed);
            this.inputAxisSignal.AddListener(this.view.OnAxisChanged);

            this.view.OnPlayerHitBorder.AddListener(this.OnGameOver);
            this.view.OnPlayerNetworkUpdate.AddListener(this.OnPlayerNetworkUpdate);
            this.view.UseBoostSignal.AddListener(this.OnPlayerUsedBoost);
            this.view.RegenerateBoostSignal.AddListener(this.OnRegenerateBoost);
        }

        /// <summary>
        /// PlayerView calls this every frame while boost is held. The sound starts only on the
        /// first such frame, but activateBoostSignal fires every frame.
        /// </summary>
        private void OnPlayerUsedBoost()
        {
            if (!this.boostActivated)
            {
                this.playSoundSignal.Dispatch(CrossSounds.ACCELERATION_UP_DOWN, false);
                this.lastActivated = Timing.CurrentMilliseconds();
            }
            this.activateBoostSignal.Dispatch();
            this.boostActivated = true;
        }

        /// <summary>
        /// Runs every frame without boost, so the regenerate and stop-sound signals are dispatched
        /// each of those frames.
        /// </summary>
        private void OnRegenerateBoost()
        {
            this.regenerateBoostSignal.Dispatch();
            this.boostActivated = false;
            this.stopSoundSignal.Dispatch(CrossSounds.ACCELERATION_UP_DOWN);
        }
        
        public override void OnRemove()
        {
            this.inputButtonSignal.RemoveListener(this.view.OnButtonPressed);
            this.inputAxisSignal.RemoveListener(this.view.OnAxisChanged);

            this.view.OnPlayerHitBorder.RemoveListener(this.OnGameOver);
        }

        private void OnGameOver()
        {
            // Keeps the car's local x and y but fixes z at -2 for the explosion's depth.
            var explodePosition = new Vector3(this.view.GetTransform().localPosition.x, this.view.GetTransform().localPosition.y, -2f);
            this.carExplosionSignal.Dispatch(explodePosition);
            this.gameOverSignal.Dispatch();
            this.playSoundSignal.Dispatch(CrossSounds.CRASH_1, false);
        }

        /// <summary>
        /// PlayerView's coroutine triggers this every 0.05 seconds.
        /// </summary>
        private void OnPlayerNetworkUpdate(Transform pTransform)
        {
            this.sendPlayerUpdateSignal.Dispatch(pTransform);
        }
    }
}
