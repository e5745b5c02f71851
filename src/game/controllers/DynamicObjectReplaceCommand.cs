/*
 * Wraps an object's Y into the current round's lap: y % RaceHeight + Round × RaceHeight. For
 * example, y 1230, height 500 and round 1 give 730.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.models;

namespace torverix.game.controllers {
	public class DynamicObjectReplaceCommand : Command {
		[Inject]
		public IRaceModel raceModel {get;set;}
		
		[Inject]
		public Transform objectTransform {get;set;}
		
		public override void Execute () {
			// C# % keeps the dividend's sign, so a negative y stays below the round's base. For
			// example, -20 in round 1 gives 480.
			float y = objectTransform.localPosition.y % raceModel.RaceHeight + raceModel.Round * raceModel.RaceHeight;

			objectTransform.localPosition = new Vector3(objectTransform.localPosition.x, y, objectTransform.localPosition.z);
		}
	}
}
