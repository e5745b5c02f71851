/*
 * Refills boost each frame it runs, capped at 100, and decays a boosted max speed back toward 100.
 * It then pushes the new level to the UI and stops the acceleration sound.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.config;
using torverix.cross.config;
using torverix.game.models;

namespace torverix.game.controllers {
	public class RegenerateBoostCommand : Command {

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public UpdateBoostLevelSignal updateBoostLevelSignal { get; set; }

		[Inject]
		public StopSoundSignal stopSoundSignal {get; set; }

		public override void Execute () {
			float boostRate = Time.deltaTime * GameConstants.BOOST_REGENERATION_SPEED;
			if(boostRate + playerModel.Boost > 100f) {
				// Clamps the gain so boost lands exactly on 100. For example, boost 98 and a rate
				// of 5 gives a gain of 2.
				boostRate = 100f - playerModel.Boost;
			}
			playerModel.Boost += boostRate;
			// The decay stops at 100, the car's base speed.
			if(playerModel.CarConfig.MaxSpeed > 100f) {
				// Mathf.Max stops overshoot. For example, max speed 104 with a decrement of 10
				// gives 100, not 94.
				playerModel.CarConfig.MaxSpeed = Mathf.Max(100f, playerModel.CarConfig.MaxSpeed - Time.deltaTime * GameConstants.BOOST_REDUCE_SPEED);
			}
			updateBoostLevelSignal.Dispatch(playerModel.Boost);
			stopSoundSignal.Dispatch(CrossSounds.ACCELERATION_UP_DOWN);
		}
	}
}
