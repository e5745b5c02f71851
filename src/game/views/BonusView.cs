/*
 * Turns a trigger contact with an object tagged as the player into one PlayerTakeBonus dispatch.
 * It then deactivates the bonus, so the bonus cannot be collected again while it is inactive.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using torverix.common;
using strange.extensions.context.api;
using torverix.game.config;
using torverix.game.models;
using strange.extensions.signal.impl;

namespace torverix.game.views {
	public class BonusView : View {
        private Transform tf;

        internal readonly Signal PlayerTakeBonus = new Signal();

		protected override void Start() {
			base.Start();
        }

        void OnTriggerEnter2D(Collider2D other) {
            if (other.gameObject.tag == CommonTags.PLAYER) {
                PlayerTakeBonus.Dispatch();
                gameObject.SetActive(false);
            }
        }
    }
}
