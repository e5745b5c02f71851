/*
 * When the local player crosses the start line after the first round, notifies the server, plays
 * the round-done sound and pops a round bonus label above the car.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.common;
using torverix.game.context;
using torverix.game.models;
using torverix.cross.models;
using torverix.game.views;
using torverix.game.config;
using torverix.cross.config;
using strange.extensions.context.api;

namespace torverix.game.controllers {
	
	public class PlayerPassTheStartLineCommand : Command {

		[Inject]
		public INetwork network { get; set; }

		[Inject]
		public IRaceModel raceModel { get; set; }

		[Inject]
		public PlaySoundSignal playSoundSignal { get; set; }

		[Inject(GameElements.WORLD_CANVAS)]
		public RectTransform worldCanvasTransform { get; set; }

		public override void Execute () {
			// In round 0 nothing happens, so the first crossing gives no bonus.
			if(raceModel.Round > 0)
			{
				JSONObject myMsg = new JSONObject ();
				network.Send(GameNetworkEvents.PLAYER_PASS_LINE, myMsg);
				
				playSoundSignal.Dispatch(CrossSounds.RACE_ROUND_DONE, false);
				
				try
				{
					// The lookup relies on the PLAYER binding from CreatePlayerCommand. If it
					// fails, the catch below skips the points popup.
					PlayerView playerView = (PlayerView)injectionBinder.GetInstance(typeof(PlayerView), GameElements.PLAYER);
					if(playerView != null) {
						// The label appears 8 units above the car.
						CreateUIPoints(playerView.GetTransform().position + new Vector3(0, 8, 0));
					}
				}
				catch(System.Exception) {
					Debug.Log("Points not showed : Cannot get the binding for the player view.");
				}
			}
		}
		
		/// <summary>
		/// Takes a BonusUIRound from the pool and places it on the world canvas at the given world
		/// position.
		/// </summary>
		private void CreateUIPoints(Vector3 position) {
			GameObject go = ObjectPool.Instance.GetObjectForType("BonusUIRound", true);
			RectTransform tf = go.GetComponent<RectTransform>();
			tf.parent = worldCanvasTransform;
			tf.localScale = Vector3.one;
			tf.position = position;
		}
	}
}
