/*
 * Drives a menu background car: at start it caps the attached controller's acceleration at 0.8 and
 * top speed at 120, then accelerates it forward at full strength every frame until its game object
 * destroys itself five seconds later.
 */
using UnityEngine;
using torverix.game.views;
using strange.extensions.mediation.impl;


namespace torverix.menu.views
{
    /// <summary>
    /// Decorate menu with a spawning car
    /// </summary>
    public class CarDecorationView : View
    {
        private CarController controller;


        protected override void Start()
        {
            base.Start();

            // Needs a CarController on the same game object, because Update uses it on every
            // frame.
            controller = GetComponent<CarController>();
            controller.carConfig.MaxAcceleration = 0.8f;
            controller.carConfig.MaxSpeed = 120f;

            Invoke("DestroyMe", 5f);
        }


        private void Update()
        {
            controller.Accelerate(CarController.AccelerationDirection.FORWARD, 1f);
        }


        private void DestroyMe()
        {
            Destroy(this.gameObject);
        }
    }
}
