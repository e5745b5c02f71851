/*
 * Moves the camera smoothly toward a followed transform, offset upward by compensationY. Each
 * frame it covers a fraction of the remaining distance and can also match the target's rotation.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;

using torverix.game.config;

namespace torverix.game.views {
	public class CameraView : View {
        public float compensationY = 10.5f;

        Vector3 compensationCamera;

        Transform transf;
        
		Vector3 cameraNewPosition;

        Transform followTransform;
        bool followX;
        bool followRotation;

        Camera cam;

        bool follow = true;

        private const float SPEED_CAMERA = 12f;

        protected override void Awake() {
			base.Awake();

			transf = GetComponent<Transform>();
            // Built once here, so changing compensationY after Awake has no effect. Its z keeps
            // the camera's starting depth.
            compensationCamera = new Vector3(0, compensationY, transf.position.z);

			cam = GetComponent<Camera>();
		}

		void Update() {
            if (follow && followTransform != null) {
                FocusOn(followTransform.position);

				if (transf == null) {
					transf = GetComponent<Transform>();
				}

				// The fraction covered is deltaTime times 12, about 0.2 per frame at 60 frames per
				// second.
				transf.position = Vector3.Lerp(transf.position, cameraNewPosition, Time.deltaTime * SPEED_CAMERA);

				if (followRotation) {
					transf.rotation = Quaternion.Lerp(transf.rotation, followTransform.rotation, Time.smoothDeltaTime * 6);
				}
			}
        }

		public void IncreaseEffects() {
			
		}

        internal void FocusOn(Vector3 pos) {
			// Example: a target at (3, 40, 0) with compensationY 10.5 and camera z -10 gives (0,
			// 50.5, -10). With followX set, x stays 3.
			if (followX) cameraNewPosition = new Vector3(pos.x, pos.y, 0) + compensationCamera;
			else cameraNewPosition = new Vector3(0, pos.y, 0) + compensationCamera;
        }

        internal void StopFollowing() {
			follow = false;
        }

        internal void SetNewFocus(Transform newtransf) {
            followTransform = newtransf;
        }
    }
}
