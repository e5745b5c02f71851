/*
 * Handles picking up a bonus: reports the bonus ID to the server, plays the pickup sound, destroys
 * the bonus and shows a points label where it was.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.common;
using torverix.game.views;
using torverix.game.models;
using torverix.game.config;
using torverix.cross.config;
using System;
using strange.extensions.context.api;

namespace torverix.game.controllers {
	
	public class PlayerTakeBonusCommand : Command {
		
		[Inject]
		public BonusView bonusView { get; set; }
		
		[Inject]
		public INetwork network { get; set; }

		[Inject]
		public PlaySoundSignal playSoundSignal { get; set; }

		[Inject(GameElements.WORLD_CANVAS)]
		public RectTransform worldCanvasTransform { get; set; } 

		public override void Execute () {
			StaticObjectView staticView = bonusView.GetComponent<StaticObjectView>();
			// The ID is read before the destroy below. Unity destroys the object at the end of the
			// frame, so its transform is still readable for the popup.
			int bonusId = staticView.ID;

			JSONObject myMsg = new JSONObject();
			myMsg.AddField("id", bonusId);
			network.Send(GameNetworkEvents.PLAYER_TAKE_BONUS, myMsg);
			
			playSoundSignal.Dispatch(CrossSounds.PICK_BONUS, false);
			
			GameObject.Destroy(bonusView.gameObject);

			CreateUIPoints(staticView.GetTransform().position);
		}

		/// <summary>
		/// Takes a BonusUIPoint from the pool and places it on the world canvas. An empty pool
		/// throws after the server message and destroy have already happened.
		/// </summary>
		private void CreateUIPoints(Vector3 position) {
			GameObject go = ObjectPool.Instance.GetObjectForType("BonusUIPoint", true);

			if(go == null) {
				throw new Exception("Out of Bonus Point View in pool");
			}

			RectTransform tf = go.GetComponent<RectTransform>();
			tf.SetParent(worldCanvasTransform);
			tf.localScale = Vector3.one;
			tf.position = position;
		}
	}
}
