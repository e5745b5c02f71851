/*
 * Drives a bot car each frame through its CarController: full forward acceleration, plus an
 * optional sideways nudge chosen from the follow table.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using torverix.common;
using torverix.game.config;

namespace torverix.game.views {
    [RequireComponent(typeof(CarController))]
    public class BotView : View {
        private CarController controller;

        private int[] follow = new int[1];

		protected override void Start() {
			base.Start();
            controller = GetComponent<CarController>();
        }

        void Update() {
            controller.Accelerate(CarController.AccelerationDirection.FORWARD, 1);

            int index = GetIndexForPosition();
            // follow holds one straight entry, the index that GetIndexForPosition gives.
            int follows = follow[index];
            // A value of 1 moves the car right and -1 moves it left, at one unit per second. Any
            // other value, including the default 0, leaves its x unchanged.
            if (follows == 1) {
                controller.Translate(Vector3.right, 1 * Time.deltaTime);
            } else if (follows == -1) {
                controller.Translate(Vector3.left, 1 * Time.deltaTime);
            }
        }

        int GetIndexForPosition() {
            return 0;
        }
    }
}
