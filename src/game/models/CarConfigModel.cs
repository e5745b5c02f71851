/*
 * Holds a car's tuning values. Each is a plain float with a default set on its field, exposed
 * through a get/set property that stores any value as given, negative included.
 */
using UnityEngine;

namespace torverix.game.models {
    public class CarConfigModel {
		/// <summary>
		/// These defaults apply to every new instance because the constructor sets nothing. Callers
		/// change them through the properties afterwards.
		/// </summary>
		private float maxAcceleration = 0.3f;
        private float accelerationStrength = 0.5f;
        private float slowDown = 0.2f;
        private float brakeStrength = 0.5f;
        private float steerStrength = 50f;
        private float maxSpeed = 50f;
        private float maxSteer = 30f;

        public CarConfigModel() {
            
        }
        
		public float MaxAcceleration { get { return maxAcceleration; } set { maxAcceleration = value; } }
        public float AccelerationStrength { get { return accelerationStrength; } set { accelerationStrength = value; } }
        public float SlowDown { get { return slowDown; } set { slowDown = value; } }
        public float BrakeStrength { get { return brakeStrength; } set { brakeStrength = value; } }
        public float SteerStrength { get { return steerStrength; } set { steerStrength = value; } }
        public float MaxSpeed { get { return maxSpeed; } set { maxSpeed = value; } }
        public float MaxSteer { get { return maxSteer; } set { maxSteer = value; } }
 
    }
}
