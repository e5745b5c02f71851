/*
 * Removes the local player's car: it looks up the view bound under PLAYER, disables and destroys
 * it, and drops both player bindings. It then always stops the acceleration sound.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.views;
using torverix.game.config;
using torverix.cross.config;
using strange.extensions.context.impl;

namespace torverix.game.controllers {

	class DestroyPlayerCommand : Command {

		[Inject]
		public StopSoundSignal stopSoundSignal { get; set; }

		public override void Execute () {

			try {
				PlayerView oldView = (PlayerView)injectionBinder.GetInstance(typeof(PlayerView), GameElements.PLAYER);
				oldView.enabled = false;
				Object.Destroy(oldView.gameObject);
				injectionBinder.Unbind<PlayerView>(GameElements.PLAYER);
				injectionBinder.Unbind<CarController>(GameElements.PLAYER_CAR_CONTROLLER);
			} catch (System.Exception e) {
				Debug.Log(e.Message);
			}

			stopSoundSignal.Dispatch(CrossSounds.ACCELERATION_UP_DOWN);
		}
	}
}
