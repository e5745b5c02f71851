/*
 * Lets other code choose what the camera follows: each CameraFollowTransformSignal dispatch passes
 * its Transform to the CameraView, which starts tracking it on the next Update.
 */
using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using UnityEngine;
using strange.extensions.signal.impl;

using torverix.game.config;
using torverix.game.models;
using torverix.game.controllers;
using torverix.common;
using UnityEngine.UI;

namespace torverix.game.views {
	public class CameraMediator : Mediator {

		[Inject]
		public CameraView view { get; set; }

        [Inject]
        public CameraFollowTransformSignal cameraFollowTransformSignal { get; set; }
        
        public override void OnRegister() {
            cameraFollowTransformSignal.AddListener(setFocus);
        }

		public override void OnRemove() {

        }

        /// <summary>
        /// Passing null stops CameraView.Update from moving the camera, since Update only follows a
        /// non-null target.
        /// </summary>
        private void setFocus(Transform tf) {
            view.SetNewFocus(tf);
        }
	}
}
