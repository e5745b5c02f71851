/*
 * Connects the on-screen steering controls to the game. It picks knob or button mode from the
 * saved control mode and turns each LEFT or RIGHT action from the view into a
 * MobileControllerSignal carrying the matching InputEvents value.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;

using torverix.game.models;
using torverix.game.config;
using torverix.game.controllers;
using torverix.cross.controllers;
using torverix.cross.models;

namespace torverix.game.views {
	public class MobileControllerMediator : Mediator {

		#region Injections
		[Inject]
		public MobileControllerView view { get; set; }

        [Inject]
        public MobileControllerSignal mobileControllerSignal { get; set; }

		[Inject]
		public IOptionsModel optionsModel { get; set; }

		#endregion Injections

		public override void OnRegister() {
			view.OnButtonPressed.AddListener(OnButtonPressed);

			view.SetTypeController(optionsModel.ControlMode);
		}

 
		public override void OnRemove() {
			view.OnButtonPressed.RemoveListener(OnButtonPressed);
        }
		
		/// <summary>
		/// The view dispatches once per frame while a direction is held, so this sends one signal
		/// per frame as well.
		/// </summary>
		private void OnButtonPressed(MobileControllerView.ButtonAction action) {
            if (action == MobileControllerView.ButtonAction.LEFT) {
                mobileControllerSignal.Dispatch(InputEvents.LEFT);
            } else if (action == MobileControllerView.ButtonAction.RIGHT) {
                mobileControllerSignal.Dispatch(InputEvents.RIGHT);
            }
		}
	}
}
