/*
 * Connects a static decor view to the race the same way moving objects are connected. It sets the
 * view's camera and race height, turns its wrap-around signals into DynamicObjectJumpSignal
 * dispatches and, on game over, dispatches DynamicObjectReplaceSignal with the decor's transform.
 */
using torverix.common;
using torverix.game.config;
using torverix.game.models;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace torverix.game.views {
	public class StaticDecorMediator : Mediator {

		[Inject]
		public StaticDecorView view { get; set; }
		
		[Inject(GameElements.GAME_CAMERA)]
		public Camera gameCamera { get; set; }

        [Inject]
        public GameOverSignal gameOverSignal { get; set; }

        [Inject]
        public JumpLevelToZeroSignal jumpLevelToZeroSignal { get; set; }

		[Inject]
		public DynamicObjectJumpSignal dynamicObjectJumpSignal { get; set; }

		[Inject]
		public DynamicObjectReplaceSignal dynamicObjectReplaceSignal { get; set; }

		[Inject]
		public IRaceModel raceModel { get; set; }


		public override void OnRegister() {
			view.SetCamera(gameCamera);
			// Read only at registration, so this view does not see a later race height change.
			view.SetRaceHeight(raceModel.RaceHeight);

			view.OnViewportExit.AddListener(OnViewportExit);
			view.OnTooFarSignal.AddListener(OnTooFar);
			gameOverSignal.AddListener(OnGameOver);
		}

		public override void OnRemove() {
			view.OnViewportExit.RemoveListener(OnViewportExit);
			view.OnTooFarSignal.RemoveListener(OnTooFar);
			// Each listener removed here matches one added in OnRegister, so a removed mediator
			// stops reacting.
			gameOverSignal.RemoveListener(OnGameOver);
		}

        /// <summary>
        /// On game over the decor goes back into the current round.
        /// </summary>
        public void OnGameOver() {
			dynamicObjectReplaceSignal.Dispatch(view.GetTransform());
        }
		
        private void OnViewportExit() {
			// true is sent when the decor fell behind the camera and false when it is too far
			// ahead, the same as for dynamic objects.
			dynamicObjectJumpSignal.Dispatch(view.GetTransform(), true);
		}

		private void OnTooFar() {
			dynamicObjectJumpSignal.Dispatch(view.GetTransform(), false);
		}

		private void OnRemoveObject(int ID, GameElementType type) {
			if (view.ID == ID) {
                GameObject.Destroy(gameObject);
            }
		}
	}
}
