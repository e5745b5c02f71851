/*
 * Spawns one decoration car. It loads a randomly coloured car prefab from Resources, creates an
 * instance, parents it under the context view and moves it to the injected spawn position.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace torverix.menu.controllers {
    public class CarEmitterCommand : Command {
        [Inject]
        public Vector3 spawn { get; set; }


        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute() {

            Transform transform = contextView.GetComponent<Transform>();
            string[] colors = new string[] { "Blue", "Yellow", "Red", "White", "Beige", "Green" };
            // Random.Range with int arguments excludes the upper bound, so the index is 0 to 5.
            // The prefab path then looks like "player/DecorationCarRed".
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("player/DecorationCar" + colors[UnityEngine.Random.Range(0, colors.Length)], typeof(GameObject)));
            Transform tr = go.GetComponent<Transform>();
            // Parenting under the context view keeps the car inside the menu's hierarchy.
            tr.parent = transform;
            tr.position = spawn;

        }
    }
}
