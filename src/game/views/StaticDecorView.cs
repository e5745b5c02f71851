/*
 * A decor piece that uses the shared wrap-around logic and destroys its own GameObject as soon as
 * any 2D collision with it begins or continues.
 */
using torverix.common;
using torverix.game.config;
using torverix.game.models;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace torverix.game.views {
	public class StaticDecorView : AbstractObjectView {

        private Collider2D placeCollider;

		protected override void Start() {
			base.Start();
		}

        private void CleanUpCollider() {

        }

        void OnCollisionStay2D(Collision2D collisionInfo) {
            GameObject.Destroy(gameObject);
        }

        void OnCollisionEnter2D(Collision2D collisionInfo) {
            GameObject.Destroy(gameObject);
        }

    }
}
