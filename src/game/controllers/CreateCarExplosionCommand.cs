/*
 * Spawns a car explosion effect under the game environment at an injected position, given in the
 * environment's local coordinates because it is parented first and then positioned.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.config;

namespace torverix.game.controllers {
	public class CreateCarExplosionCommand : Command {

		[Inject]
		public Vector3 position {get;set;}

		[Inject( GameElements.GAME_ENVIRONMENT)]
		public GameObject environment {get;set;}
		
		public override void Execute () {
			GameObject go = GameObject.Instantiate (Resources.Load ("player/CarExplosion", typeof(GameObject))) as GameObject;
			Transform tf = go.GetComponent<Transform>();
			tf.localScale = Vector3.one;
			tf.parent = environment.GetComponent<Transform> ();
			tf.localPosition = position;
		}
	}
}
