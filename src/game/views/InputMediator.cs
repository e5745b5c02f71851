/*
 * Turns game-level input into quitting: the menu button and any application pause both end in
 * QuitGameSignal, and pauses are also forwarded as AppPausedSignal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;

using torverix.game.config;
using torverix.cross.controllers;
using strange.extensions.signal.impl;
using torverix.common;
using torverix.cross.config;
using torverix.cross.models;

namespace torverix.game.views {
	public class InputMediator : Mediator {
		#region injection
		[Inject]
		public InputView view { get; set; }
        
        [Inject]
        public InputButtonSignal inputButtonSignal { get; set; }

        [Inject]
        public QuitGameSignal quitGameSignal { get; set; }

		[Inject]
		public AppPausedSignal appPausedSignal { get; set; }

		[Inject]
		public ICrossModel crossModel { get; set; }

		[Inject]
		public IOptionsModel optionsModel { get; set; }

		#endregion injection

		public override void OnRegister() {

            inputButtonSignal.AddListener(OnButtonPressed);
			view.onApplicationPaused.AddListener(OnAppPaused);
        }

		public override void OnRemove() {
            inputButtonSignal.RemoveListener(OnButtonPressed);
			view.onApplicationPaused.RemoveListener(OnAppPaused);
        }

		private void OnButtonPressed(int keyEvent, bool state) {
			// state is not checked, so any MENU event dispatches the quit signal, whether the
			// button was pressed or released.
			if (keyEvent == InputEvents.MENU) {
				quitGameSignal.Dispatch();
			}
		}

		/// <summary>
		/// pauseStatus is only forwarded, so resuming the app also dispatches QuitGameSignal, right
		/// after AppPausedSignal(false).
		/// </summary>
		private void OnAppPaused(bool pauseStatus) {
			appPausedSignal.Dispatch(pauseStatus);
			quitGameSignal.Dispatch();
		}
	}
}
