/*
 * Moves an object a full race height along Y, forward or backward, keeping X and Z. For example, y
 * 30 with height 500 becomes 530 forward or -470 back.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.models;

namespace torverix.game.controllers {
	public class DynamicObjectJumpCommand : Command {
		[Inject]
		public IRaceModel raceModel {get;set;}
		
		[Inject]
		public Transform objectTransform {get;set;}

		[Inject]
		public bool jumpForward {get;set;}

		public override void Execute () {
			float y = 0;
			if(!jumpForward) {
				y = objectTransform.localPosition.y - raceModel.RaceHeight;
			} else {
				y = objectTransform.localPosition.y + raceModel.RaceHeight;
			}
			objectTransform.localPosition = new Vector3(objectTransform.localPosition.x, y, objectTransform.localPosition.z);
		}
	}
}
