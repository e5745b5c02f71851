/*
 * Connects the race view to the camera and the game flow. When registered, it gives the view the
 * injected game camera, resets the view on game over, and passes on the view's end-of-level event
 * as JumpLevelToZeroSignal. Listeners are removed when the mediator is removed.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using torverix.game.config;

namespace torverix.game.views
{
    public class RaceMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public RaceView view { get; set; }

	    [Inject(GameElements.GAME_CAMERA)]
	    public Camera gameCamera { get; set; }

        [Inject]
        public GameOverSignal gameOverSignal { get; set; }

        [Inject]
        public JumpLevelToZeroSignal jumpLevelToZeroSignal { get; set; }

        public override void OnRegister()
        {
            this.view.SetCamera(gameCamera);
            this.gameOverSignal.AddListener(this.view.Reset);
            this.view.OnEndOfLevelReached.AddListener(this.EndOfLevel);
        }

        public override void OnRemove()
        {
            this.gameOverSignal.RemoveListener(this.view.Reset);
            this.view.OnEndOfLevelReached.RemoveListener(this.EndOfLevel);
        }

        /// <summary>
        /// Passes on the last piece's world position and collider height unchanged.
        /// </summary>
        private void EndOfLevel(Vector3 positionLastElement, float height)
        {
            this.jumpLevelToZeroSignal.Dispatch(positionLastElement, height);
        }
    }
}
