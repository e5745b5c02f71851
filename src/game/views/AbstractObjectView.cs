/*
 * Base view for objects on a race that wraps every raceHeight. Every half second of fixed time it
 * compares the object's y with the camera's. When the object is more than half a race height
 * behind, it dispatches OnViewportExit and raises initialDeltaY by raceHeight. When it is more
 * than half a race height ahead, it dispatches OnTooFarSignal and lowers initialDeltaY.
 * SetNetworkPosition adds initialDeltaY to every incoming y. SetCamera must run before Start,
 * which reads gameCamera.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.signal.impl;
using torverix.common;

namespace torverix.game.views {
    public class AbstractObjectView : View {

		public int ID {
			get;
			set;
		}

		public float initialDeltaY {
			get;
			set;
		}

		protected Transform tf;
		protected Rigidbody2D rb;

		protected Camera gameCamera;
		protected Transform gameCameraTransform;
		protected Vector2 cameraSize;
		protected float raceHeight;

        public readonly Signal OnViewportExit = new Signal();
		public readonly Signal OnTooFarSignal = new Signal();

        private float timeToGo;
		protected float offsetY = 1f;

		protected override void Start() {
			base.Start();

			Init();

			Vector2 vp = new Vector2(1,1);
			// This overwrites the size set in SetCamera with double the viewport corner's offset
			// from the camera, the full view size.
			Vector2 c = (Vector2)(gameCamera.ViewportToWorldPoint(vp) - gameCameraTransform.position);
			float ch = c.y * 2f;
			float cw = c.x * 2f;
			cameraSize = new Vector2(cw, ch);

			timeToGo = Time.fixedTime + .5f;
		}

		protected override void OnDestroy() {
			CancelInvoke();
			base.OnDestroy();
		}
		
        public void Init() {
            tf = GetComponent<Transform>();
			rb = GetComponent<Rigidbody2D>();
        }

		private void MySlowUpdate() {
			if (IsTooFarBack()) {
				Jump();
			} else if (IsTooFar()) {
				JumpDown();
			}
		}

		private void FixedUpdate() {
			if (Time.fixedTime >= timeToGo) {
				MySlowUpdate();
				timeToGo = Time.fixedTime + .5f;
			}
		}

		private bool IsTooFarBack() {
			if (gameCameraTransform == null || tf == null) {
				return false;
			}

			// Example: raceHeight 100, camera y 200 and object y 140 give a gap of 60, which is
			// more than 50, so Jump runs and raises initialDeltaY by 100.
			return (gameCameraTransform.localPosition.y - tf.position.y) > raceHeight / 2;
		}

		private bool IsTooFar() {
			if (gameCameraTransform == null || tf == null) {
				return false;
			}

			return (tf.position.y - gameCameraTransform.localPosition.y) > raceHeight / 2;
		}
		
		protected virtual void Jump() {
			OnViewportExit.Dispatch();
			initialDeltaY += raceHeight;
		}
		
		protected virtual void JumpDown() {
			OnTooFarSignal.Dispatch();
			initialDeltaY -= raceHeight;
        }

		/// <summary>
		/// Returns false when the object is already inside the camera's vertical band widened by
		/// margin. It returns true only when moving it one raceHeight up or down lands inside that
		/// band. Example: camera y 0, cameraSize.y 20 and margin 2 give a band of -12 to 12; an
		/// object at -95 with raceHeight 100 moves to 5, so the result is true.
		/// </summary>
		protected bool WillBeVisibleIfJump(float margin) {
			float cameraTopY = gameCameraTransform.localPosition.y + cameraSize.y/2 + margin;
			float cameraBottomY = gameCameraTransform.localPosition.y - cameraSize.y/2 - margin;
			
			if (tf.position.y < cameraTopY && tf.position.y > cameraBottomY) {
				return false;
			}

			if (tf.position.y + raceHeight < cameraTopY && tf.position.y + raceHeight > cameraBottomY) {
				return true;
			}
			
			if (tf.position.y - raceHeight < cameraTopY && tf.position.y - raceHeight > cameraBottomY) {
				return true;
			}

			return false;
		}

		public virtual void SetNetworkPosition(Vector3 networkPosition, long sendTime) {
			Vector3 newPos = new Vector3(networkPosition.x, networkPosition.y + initialDeltaY, networkPosition.z);
			tf.localPosition = newPos;
		}

		public virtual void SetRotation(float angleZ) {
			// angleZ is written straight into the quaternion's z component, and x, y and w are
			// kept from the current rotation.
			tf.rotation = new Quaternion(tf.rotation.x, tf.rotation.y, angleZ, tf.rotation.w);
		}

        private bool IsUnderTheViewport(Camera cam) {
			return gameCamera.WorldToViewportPoint(tf.localPosition).y < offsetY;
        }

		public void SetCamera(Camera cam) {
			gameCamera = cam;
			gameCameraTransform = gameCamera.GetComponent<Transform>();

			// Half-width and half-height of an orthographic camera: orthographicSize 5 with aspect
			// 2 gives (10, 5).
			cameraSize = new Vector2(cam.orthographicSize * cam.aspect,  cam.orthographicSize);
        }

		public Transform GetTransform() {
			return tf;
		}

		public void SetRaceHeight(float rh) {
			raceHeight = rh;
		}

		/// <summary>
		/// time must be nonzero because it divides. One-dimensional example: pos 0, targetOld 0,
		/// targetNow 10, multiplier 20 and time 0.5 give oldDelta 1 and a result of 10 - 1 +
		/// exp(-10), about 9.00005.
		/// </summary>
		protected Vector3 SuperSmoothLerp(Vector3 pos, Vector3 targetOld, Vector3 targetNow, float time, float multiplier = 20f) {
			Vector3 oldDelta = (pos - targetOld) + (targetNow - targetOld) / ( multiplier * time);
			return targetNow - (targetNow - targetOld) / (multiplier * time) + oldDelta * Mathf.Exp(-multiplier * time);
		}

		protected Vector3 Extrapolate(Vector3 current, Vector3 newPosition) {
			// Repeats the last step of motion once more on x and y and keeps current z: current
			// (1, 1) and new (3, 2) give (5, 3).
			return new Vector3(newPosition.x + (newPosition.x - current.x), newPosition.y + (newPosition.y - current.y), current.z);
		}

        protected Vector3 AverageVectors(Vector3[] vects) {
            float addX = 0;
            float addY = 0;
			float addZ = 0;

            foreach (Vector3 v in vects) {
                addX += v.x;
                addY += v.y;
				addZ += v.z;
			}

			
            // For an empty array each component is 0 divided by 0, which gives NaN.
            return new Vector3(addX / vects.Length, addY / vects.Length, addZ / vects.Length);
        }
    }
}
