/*
 * Relays Unity's OnApplicationPause callback as the onApplicationPaused signal: true when the app
 * pauses and false when it resumes.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using torverix.cross.controllers;
using torverix.cross.config;
using strange.extensions.signal.impl;

namespace torverix.game.views {
	public class InputView : View {
		internal Signal<bool> onApplicationPaused = new Signal<bool>();

		void OnApplicationFocus(bool focusStatus) {
		}

		void OnApplicationPause(bool pauseStatus) {
			onApplicationPaused.Dispatch(pauseStatus);
		}
	}
}
