/*
 * Connects a network-driven object view to the race. It gives the view the game camera and race
 * height and turns the view's wrap-around signals into DynamicObjectJumpSignal dispatches. It
 * replaces the object on game over and destroys it when a RemoveNetworkObjectSignal names its ID.
 */
using torverix.common;
using torverix.game.config;
using torverix.game.models;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace torverix.game.views {
	public class DynamicObjectMediator : Mediator {

		[Inject]
		public DynamicObjectView view { get; set; }
		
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
		public RemoveNetworkObjectSignal removeNetworkObjectSignal { get; set; }

		[Inject]
		public PlayerDeadSignal playerDeadSignal { get; set; }

		[Inject]
		public IRaceModel raceModel { get; set; }

		[Inject]
		public CarExplosionSignal carExplosionSignal { get; set; }

		public override void OnRegister() {
			view.SetCamera(gameCamera);
			// The race height is read only here, so later changes to raceModel.RaceHeight do not
			// reach this view.
			view.SetRaceHeight(raceModel.RaceHeight);

			view.OnViewportExit.AddListener(OnViewportExit);
			view.OnTooFarSignal.AddListener(OnTooFar);
			removeNetworkObjectSignal.AddListener(OnRemoveObject);
			gameOverSignal.AddListener(OnGameOver);
		}

		public override void OnRemove() {
			view.OnViewportExit.RemoveListener(OnViewportExit);
			view.OnTooFarSignal.RemoveListener(OnTooFar);
			removeNetworkObjectSignal.RemoveListener(OnRemoveObject);
			gameOverSignal.RemoveListener(OnGameOver);
		}

        public void OnGameOver() {
			dynamicObjectReplaceSignal.Dispatch(view.GetTransform());
        }
		
        private void OnViewportExit() {
			// true marks an object that fell behind the camera; false in OnTooFar marks one that
			// got too far ahead.
			dynamicObjectJumpSignal.Dispatch(view.GetTransform(), true);
		}

		private void OnTooFar() {
			dynamicObjectJumpSignal.Dispatch(view.GetTransform(), false);
		}

		private void OnRemoveObject(int ID, GameElementType type) {
			// Every mediator receives each removal, so only the one whose view has the matching ID
			// acts. For a player it first dispatches an explosion at the car's local x and y with
			// z set to -2.
			if (view.ID == ID) {
				if (type == GameElementType.PLAYER) {
					Vector3 pos = new Vector3(view.GetTransform().localPosition.x, view.GetTransform().localPosition.y, -2);
					carExplosionSignal.Dispatch(pos);
				}
                GameObject.Destroy(gameObject);
            }
		}
	}
}
