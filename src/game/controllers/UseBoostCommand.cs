/*
 * Spends boost for one frame: it drains the gauge and raises the car's max speed. When the gauge
 * is empty it hands off to regeneration instead.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.config;
using torverix.common;
using torverix.game.models;
using torverix.cross.models;
using torverix.game.views;
using torverix.cross.config;

namespace torverix.game.controllers {
	public class UseBoostCommand : Command {

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public RegenerateBoostSignal regenerateBoostSignal { get; set; }

		[Inject]
		public UpdateBoostLevelSignal updateBoostLevelSignal { get; set; }

		[Inject(GameElements.GAME_CAMERA)]
		public Camera gameCamera { get; set; }

		public override void Execute () {

			// An empty gauge triggers RegenerateBoostSignal instead of boosting, so holding boost
			// at 0 still refills it.
			if(playerModel.Boost <= 0) {
				regenerateBoostSignal.Dispatch();
				return;
			}

			CameraView cameraView = gameCamera.GetComponent<CameraView>();

			float boostRate = Time.deltaTime * GameConstants.BOOST_CONSUMPTION_SPEED;
			// Clamps the drain so boost never goes below 0. For example, boost 3 and a rate of 5
			// drains 3.
			if(playerModel.Boost - boostRate < 0) {
				boostRate = playerModel.Boost;
			}
			playerModel.Boost -= boostRate;
			// This command has no upper limit on max speed. Only RegenerateBoostCommand brings it
			// back down to 100.
			playerModel.CarConfig.MaxSpeed += Time.deltaTime * GameConstants.BOOST_INCREASE_SPEED;
			updateBoostLevelSignal.Dispatch(playerModel.Boost);
		}
	}
}
