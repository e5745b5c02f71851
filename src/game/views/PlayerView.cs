/*
 * The local player's car. It keeps the CarController accelerating forward every frame and turns
 * input into controller calls. The JUMP button sets a boost flag, and each Update dispatches
 * UseBoostSignal or RegenerateBoostSignal depending on that flag, so one of the two fires every
 * frame. A coroutine started in Start dispatches the Transform every 0.05 seconds for network
 * sending, and collisions with objects on the Obstacle layer raise OnPlayerHitBorder.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.signal.impl;
using torverix.cross.controllers;

namespace torverix.game.views
{
    [RequireComponent(typeof(CarController))]
    public class PlayerView : strange.extensions.mediation.impl.View
    {
        private const float UPDATE_SPEED_SECS = 0.05f;

        public SpriteRenderer spriteRenderer;

        private Rigidbody2D rb;
        private Transform tf;
        private CarController controller;

        private int currentInputs = InputEvents.NULL;
        public Signal OnPlayerHitBorder = new Signal();
        public Signal<Transform> OnPlayerNetworkUpdate = new Signal<Transform>();
        
        private bool isBoosting;
        public readonly Signal UseBoostSignal = new Signal();
        public readonly Signal RegenerateBoostSignal = new Signal();

        protected override void Start()
        {
            base.Start();
            rb = GetComponent<Rigidbody2D>();
            tf = GetComponent<Transform>();
            controller = GetComponent<CarController>();
            controller.onCollisionEnterSignal.AddListener(OnCarCollision);

            StartCoroutine(SendPositionThread());
        }

        private void Update()
        {
            // CarController clears its direction after each Update, so forward must be asked for
            // every frame to keep the car driving.
            this.controller.Accelerate(CarController.AccelerationDirection.FORWARD, 1);
            
            if (this.isBoosting)
            {
                this.UseBoostSignal.Dispatch();
            }
            else
            {
                this.RegenerateBoostSignal.Dispatch();
            }
        }

        private IEnumerator SendPositionThread()
        {
            // Runs until the GameObject is deactivated or destroyed, which stops the coroutine.
            while (true)
            {
                OnPlayerNetworkUpdate.Dispatch(tf);
                yield return new WaitForSeconds(UPDATE_SPEED_SECS);
            }
        }

        void OnCarCollision(Collision2D collision)
        {
            // NameToLayer gives -1 when no layer has that name, and then no collision matches.
            if (collision.gameObject.layer == LayerMask.NameToLayer("Obstacle"))
            {
                OnPlayerHitBorder.Dispatch();
            }
        }

        internal void OnButtonPressed(int keyEvent, bool state)
        {
            // ACTION_0 and MENU both request forward, which Update already does every frame.
            if (keyEvent == InputEvents.ACTION_0)
            {
                this.controller.Accelerate(CarController.AccelerationDirection.FORWARD, 1);
            }
            else if (keyEvent == InputEvents.MENU)
            {
                this.controller.Accelerate(CarController.AccelerationDirection.FORWARD, 1);
            }
            else if (keyEvent == InputEvents.JUMP)
            {
                // state is the button's pressed flag, so boost lasts exactly as long as the button
                // is held.
                this.isBoosting = state;
            }
        }

        internal void OnAxisChanged(int keyEvent, float axisValue)
        {
            // The axis value is not read; each LEFT or RIGHT event asks for a sideways shift of
            // strength 1.
            if (keyEvent == InputEvents.LEFT)
            {
                this.controller.Translate(Vector3.left, 1);
            }
            else if (keyEvent == InputEvents.RIGHT)
            {
                this.controller.Translate(Vector3.right, 1);
            }
        }

        public Transform GetTransform()
        {
            return this.tf;
        }
    }
}
