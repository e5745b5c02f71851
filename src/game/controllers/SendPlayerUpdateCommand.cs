/*
 * Sends the local player's position, rotation and a millisecond timestamp to the server as
 * "player:update". Other clients receive it through GameNetworkListener.PlayerUpdate.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.models;
using torverix.common;
using torverix.cross.models;
using torverix.cross.config;
using strange.extensions.signal.impl;

namespace torverix.game.controllers {
	internal class SendPlayerUpdateCommand : Command {
		
		[Inject]
		public IRaceModel raceModel {get; set;}
		
		[Inject]
		public Transform playerTransform {get;set;}
		
		[Inject]
		public ICrossModel crossModel {get;set;}
		
		[Inject]
		public INetwork network { get; set; }
		
		
		public override void Execute () {
			float rotation = playerTransform.rotation.z;
			if(rotation > 180) {
				rotation -= 360;
			}
			long time = Timing.CurrentMilliseconds();
			JSONObject obj = new JSONObject();
			obj.AddField("x", playerTransform.localPosition.x);
			obj.AddField("y", playerTransform.localPosition.y);
			// The timestamp is sent as a string, and the receiving handler parses it back with
			// GetStringAsLong.
			obj.AddField("t", time + System.String.Empty);
			obj.AddField("r", rotation); //-180 180 range
			network.Send ("player:update", obj);
		}
	}
}
