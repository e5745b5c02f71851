/*
 * Moves the injected environment object to the origin and adds its old local y to each direct
 * child's local y.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.common;
using torverix.game.models;
using torverix.game.config;
using torverix.game.views;

namespace torverix.game.controllers {
	public class ReplaceRaceToZeroCommand : Command {
        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public IRaceModel raceModel { get; set; }

        [Inject(GameElements.GAME_CAMERA)]
        public Camera gameCamera { get; set; }

        [Inject(GameElements.GAME_ENVIRONMENT)]
        public GameObject environment { get; set; }

		public override void Execute() {

            Transform environmentTransform = environment.GetComponent<Transform>();
            float yOffset = environmentTransform.localPosition.y;
            environmentTransform.localPosition = Vector3.zero;

            // Only direct children are visited, and each goes through OnDisable and OnEnable
            // around its shift. Example: an environment at y 300 with a child at local y 20 ends
            // at 0, with the child at local y 320.
            foreach (Transform child in environmentTransform) {
                child.gameObject.SetActive(false);
                child.localPosition += new Vector3(0, yOffset, 0);
                child.gameObject.SetActive(true);
            }

        }
    }
}
