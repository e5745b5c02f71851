/*
 * Drives a 2D car by moving its Transform directly each frame, using requests that last one frame.
 * Callers state their intent through Accelerate, Brake, Steer and Translate. Update turns that
 * intent into a signed acceleration held near the configured maximum, pulls it toward zero when no
 * direction was requested, applies braking and steering, and then moves or rotates the Transform.
 * Direction, steer and brake requests are cleared at the end of each Update, so a caller must
 * repeat them every frame to keep them in effect. Collisions are passed on through
 * onCollisionEnterSignal.
 */
using UnityEngine;
using System;
using torverix.game.models;
using strange.extensions.signal.impl;

namespace torverix.game.views
{
    [RequireComponent(typeof(Transform))]
    [RequireComponent(typeof(Rigidbody2D))]
    public class CarController : MonoBehaviour
    {
        public enum AccelerationDirection { NONE, FORWARD, BACKWARD }
        public enum SteerDirection { NONE, LEFT, RIGHT }

        public CarConfigModel carConfig = new CarConfigModel();
        private Transform tf;
        private Collider2D[] colliders;
        private Rigidbody2D rb;

        /// <summary>
        /// OnCollisionEnter2D dispatches the raw collision here; PlayerView listens to it to detect
        /// obstacle hits.
        /// </summary>
        public readonly Signal<Collision2D> onCollisionEnterSignal = new Signal<Collision2D>();

        private AccelerationDirection accelerationDirection;
        private SteerDirection steerDirection;

        private bool isTranslating;
        private Vector3 translateDirection;
        private float translateStrength;
        public float translateForce = 3.6f;

        /// <summary>
        /// Signed throttle that stays close to the range -MaxAcceleration..MaxAcceleration; it
        /// scales MaxSpeed in the forward move below, and a negative value drives backwards.
        /// </summary>
        public float acceleration { get; set; }
        public bool isBraking { get; set; }
        public float steer { get; set; }

        void Start()
        {
            this.rb = GetComponent<Rigidbody2D>();
            this.tf = GetComponent<Transform>();
            this.colliders = GetComponents<Collider2D>();
        }

        void Update()
        {
            float deltaTime = Time.deltaTime;

            // Accelerate on chosen direction, stop if max reached
            if (this.accelerationDirection != AccelerationDirection.NONE)
            {
                // Past the limit, the value is clamped and not increased that frame; it grows only
                // while strictly inside the range. Example: MaxAcceleration 1, acceleration 0.99,
                // AccelerationStrength 2, deltaTime 0.016 gives 1.022, which the next frame clamps
                // to 1.
                if (this.acceleration > this.carConfig.MaxAcceleration)
                {
                    this.acceleration = this.carConfig.MaxAcceleration;
                }
                else if (this.acceleration < -this.carConfig.MaxAcceleration)
                {
                    this.acceleration = -this.carConfig.MaxAcceleration;
                }
                else if (this.acceleration < this.carConfig.MaxAcceleration &&
                    this.acceleration > -this.carConfig.MaxAcceleration)
                {
                    float dir = (this.accelerationDirection == AccelerationDirection.FORWARD) ? 1f : -1f;
                    this.acceleration += this.carConfig.AccelerationStrength * dir * deltaTime;
                }
            }
            // "Pull" up or down to zero depending on speed
            else
            {
                // Zero counts as positive here, so an idle car drops to a tiny negative value; the
                // 0.03 snap below returns it to zero as long as SlowDown*deltaTime stays under
                // 0.03.
                float valueSign = this.acceleration < 0 ? -1 : 1;
                this.acceleration -= (this.carConfig.SlowDown * deltaTime) * (valueSign);

                // We are close enought to ZERO, set it to ZERO or else we'll keep going forward forever
                if (Math.Abs(this.acceleration) < 0.03f)
                {
                    this.acceleration = 0;
                }
            }

            // Braking runs after the decay and subtracts BrakeStrength*deltaTime toward zero;
            // nothing stops the result at zero, so a large step can carry it past zero.
            if (this.isBraking && this.acceleration != 0)
            {
                // What direction is acceleration going, so we can decelerate in the oposite direction
                float valueSign = this.acceleration > 0 ? 1 : -1;
                this.acceleration -= (carConfig.BrakeStrength * valueSign) * deltaTime;
            }

            // Steer based on direction, do nothing if car is completely still
            if (this.steerDirection != SteerDirection.NONE && (this.acceleration > 0 || this.acceleration < 0))
            {
                // A positive angle about Vector3.forward turns counterclockwise in 2D, so RIGHT
                // uses -1.
                float dir = this.steerDirection == SteerDirection.RIGHT ? -1 : 1;
                this.steer = this.carConfig.SteerStrength * dir * deltaTime;
            }
            // Keep the wheels straight
            else
            {
                this.steer = 0;
            }
            
            // One step moves by direction * strength * strength * deltaTime, then strength shrinks
            // by strength*deltaTime. Example: stored strength 3.6, deltaTime 0.02 moves 3.6*0.072
            // = 0.2592 units. isTranslating is cleared after that step, so each Translate call
            // gives one frame of movement.
            if (this.isTranslating)
            {
                if (this.translateStrength > 0)
                {
                    float translateForceMult = this.translateStrength * deltaTime;
                    this.tf.Translate(this.translateDirection * this.translateStrength * translateForceMult);
                    this.isTranslating = false;
                    this.translateStrength -= translateForceMult;
                    if (this.translateStrength <= 0)
                    {
                        this.isTranslating = false;
                        this.translateStrength = 0;
                    }
                }
            }

            if (this.acceleration != 0)
            {
                // Transform.Translate works in local space by default, so the car moves along its
                // own facing.
                this.tf.Translate(Vector2.up * carConfig.MaxSpeed * this.acceleration * deltaTime);
            }

            if (this.steer != 0)
            {
                this.tf.Rotate(Vector3.forward * this.steer * deltaTime * this.carConfig.MaxSteer);
            }

            // Reset for next frame
            this.accelerationDirection = AccelerationDirection.NONE;
            this.steerDirection = SteerDirection.NONE;
            this.isBraking = false;
        }

        /// <summary>
        /// Stores the direction for the next Update only; the end of Update clears it.
        /// </summary>
        public void Accelerate(AccelerationDirection dir, float multiplier)
        {
            this.accelerationDirection = dir;

        }

        public void Brake()
        {
            this.isBraking = true;
        }

        public void Steer(SteerDirection dir)
        {
            this.steerDirection = dir;
        }

        /// <summary>
        /// Calls are ignored while a shift is still pending. The stored strength is strength times
        /// translateForce, so 1 becomes 3.6 by default.
        /// </summary>
        public void Translate(Vector3 direction, float strength)
        {
            if (this.isTranslating)
            {
                return;
            }
            
            this.isTranslating = true;
            this.translateDirection = direction;
            this.translateStrength = strength * this.translateForce;
	    }

        /// <summary>
        /// Unity calls this on physics contact; the required Rigidbody2D makes the collision events
        /// possible.
        /// </summary>
        void OnCollisionEnter2D(Collision2D col)
        {
            this.onCollisionEnterSignal.Dispatch(col);
        }
    }
}
