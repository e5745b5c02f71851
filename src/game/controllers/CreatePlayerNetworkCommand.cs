/*
 * Tells the server the local player is ready, sending its spawn position, a millisecond timestamp
 * as a string, rotation, car resource name and element type under "player:ready".
 */
using UnityEngine;
using strange.extensions.command.impl;

using torverix.game.views;
using torverix.game.models;
using torverix.common;
using torverix.game.config;

namespace torverix.game.controllers {
	internal class CreatePlayerNetworkCommand : Command {
		
		[Inject(GameElements.PLAYER)]
		public PlayerView playerView {get;set;}
		
		[Inject]
		public INetwork network {get; set;}
		
		public override void Execute() {
			Transform tf = playerView.GetComponent<Transform>();
			float rotation = tf.rotation.z;
			if(rotation > 180) {
				rotation -= 360;
			}
			JSONObject obj = new JSONObject();
			obj.AddField("x", tf.localPosition.x);
			obj.AddField("y", tf.localPosition.y);
			// The timestamp goes out as a string. GameNetworkListener reads "t" back from other
			// players with GetStringAsLong.
			obj.AddField("t", Timing.CurrentMilliseconds() + System.String.Empty);
			obj.AddField("r", rotation); //-180 180 range
			obj.AddField("res", "player/Car");
			obj.AddField("type", GameElementType.PLAYER.GetName());
			network.Send ("player:ready", obj);
		}
		
	}
}
