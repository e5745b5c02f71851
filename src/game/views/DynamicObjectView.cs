using torverix.common;
using torverix.game.config;
using torverix.game.models;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using UnityEngine;

namespace torverix.game.views {
	/// <summary>
	/// Smooths network positions. x is only taken from the network while the car crosses toward the
	/// far side of the view.
	/// </summary>
	public class DynamicObjectView : AbstractObjectView {
		
		public Animator animatorRoot;

		private LinkedList<UpdatePositionEvent> updateEvents = new LinkedList<UpdatePositionEvent>();
		private Vector3 lastPosition;
		private Vector3 prevPosition;
		private Vector3 affichePosition;
        
        private bool goingLeft = false;
        private bool goingToBorder = false;
        
		protected override void Start() {
            base.Start();
			// This seeds the queue so that First is never null in LateUpdate.
			updateEvents.AddLast(new UpdatePositionEvent(tf.position));
			prevPosition = tf.position;
			lastPosition = tf.position;
			affichePosition = tf.position;
        }

        public void playAnimation(string name) {
			animatorRoot.Play(name);
		}

        protected void LateUpdate() {
			// This smooths using the time since the newest event's timeSent.
			Vector3 globalPosition = SuperSmoothLerp(prevPosition, updateEvents.First.Value.position, lastPosition, UnityEngine.Time.time - updateEvents.First.Value.timeSent);
			Vector3 newPos;

			float ratio = tf.position.x / cameraSize.x;
			
            // Once a crossing starts, it continues until the car passes 90% of the opposite edge.
            if (goingToBorder || ((goingLeft && ratio > 0.5f) || (!goingLeft && ratio < -0.5f))) {
				goingToBorder = true;
				newPos = new Vector3(globalPosition.x, tf.position.y, tf.position.z);

				if ((goingLeft && ratio < -0.9f) || (!goingLeft && ratio > 0.9f)) {
					goingToBorder = false;
				}
			} else {
				newPos = new Vector3(tf.position.x, tf.position.y, tf.position.z);
			}

			// Eases the drawn position at 15 times delta time per frame.
			affichePosition = Vector3.Lerp(affichePosition, newPos, Time.deltaTime * 15);
			tf.position = affichePosition;
		}

        public override void SetNetworkPosition(Vector3 networkPosition, long sendTime) {
			base.SetNetworkPosition(networkPosition, sendTime);
			UpdatePositionEvent e = null;

			if (updateEvents.Count > 0) {
				// The direction compares the new x with the previous newest event.
				goingLeft = (networkPosition.x < updateEvents.First.Value.position.x);
				
				e = new UpdatePositionEvent(networkPosition);
				// At most three events are kept, newest first.
				if (updateEvents.Count >= 3) {
					
					updateEvents.RemoveLast();
				}
				
			}

			updateEvents.AddFirst(e != null ? e : new UpdatePositionEvent(networkPosition));

			// The raw network position is stored here, without initialDeltaY, while the transform
			// was set with the offset applied.
			prevPosition = lastPosition;
			lastPosition = networkPosition;
		}
	}
}
