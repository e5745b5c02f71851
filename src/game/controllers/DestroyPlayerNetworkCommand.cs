/*
 * Notifies the server that the local player died by sending an empty JSON payload under
 * PLAYER_DIE.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.views;
using torverix.common;
using torverix.game.config;

namespace torverix.game.controllers {
	internal class DestroyPlayerNetworkCommand : Command {
		
		[Inject]
		public INetwork network {get; set;}
		
		public override void Execute() {
			JSONObject obj = new JSONObject();
			network.Send (GameNetworkEvents.PLAYER_DIE, obj);
		}
	}
}
