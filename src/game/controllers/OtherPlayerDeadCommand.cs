/*
 * Removes a dead opponent from the scene by dispatching a removal for that player's ID, tagged as
 * a player element.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.config;
using torverix.game.models;

namespace torverix.game.controllers {
	public class OtherPlayerDeadCommand : Command {

		[Inject]
		public RemoveNetworkObjectSignal removeNetworkObjectSignal { get; set; }

		[Inject]
		public NetworkPlayerModel networkPlayer { get; set; }

		public override void Execute () {
			removeNetworkObjectSignal.Dispatch (networkPlayer.ID, GameElementType.PLAYER);
		}
	}
}
