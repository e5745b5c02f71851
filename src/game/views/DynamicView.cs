/*
 * Holds a game camera and records its half-size and starting x when SetCamera is called. The
 * viewport test compares the object's viewport y against offsetY above and -0.5 below. FixedUpdate
 * returns early until a camera has been set.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.signal.impl;

namespace torverix.game.views
{
    public class DynamicView : strange.extensions.mediation.impl.View
    {
        private Transform tf;

        private Camera gameCamera;
        private Transform gameCameraTransform;
        private float initialX;
        private Vector2 cameraSize;
        private float offsetY = 4f;

        private List<GameObject> elements = new List<GameObject>(50);

        protected override void Start()
        {
            base.Start();
            tf = GetComponent<Transform>();
        }

        private void FixedUpdate()
        {
            if (gameCamera == null)
            {
                return;
            }
        }

        private bool IsInViewport(Camera cam)
        {
            // Reads gameCamera rather than the cam argument. It returns true when the object is
            // above offsetY or below -0.5 in viewport space, where 0..1 is on screen.
            var viewportPos = this.gameCamera.WorldToViewportPoint(this.tf.position);
            // One is quite; 0.5 is half of screen, so -0.5 will make it not dissapear immediately
            return viewportPos.y > offsetY || viewportPos.y < -0.5;
        }

        internal void SetCamera(Camera cam)
        {
            gameCamera = cam;
            gameCameraTransform = gameCamera.GetComponent<Transform>();
            // Half-width and half-height of an orthographic view in world units; for example, size
            // 5 and aspect 1.6 give (8, 5).
            cameraSize = new Vector2(cam.orthographicSize * cam.aspect, cam.orthographicSize);
            initialX = gameCameraTransform.position.x;
        }
    }
}
