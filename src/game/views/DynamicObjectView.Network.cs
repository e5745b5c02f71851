using torverix.common;
using torverix.cross;
using torverix.game.config;
using strange.extensions.signal.impl;
using UnityEngine;

namespace torverix.game.views
{
    /// <summary>
    /// Remote car view driven by network updates: the sideways (x) position is eased toward the
    /// last received position, while forward motion comes from the averaged velocity of the last
    /// three updates.
    /// </summary>
    public partial class DynamicObjectView : AbstractObjectView
    {
        private Vector3 updatePosition;
        private Vector3 prevPosition;
        private Vector3 extraPosition;
        private Vector3 previousExactPosition = Vector3.zero;
        private Vector3 currentExactPosition;
        /// <summary>
        /// Starts at 1000 so the first network update snaps the transform straight to the predicted
        /// position.
        /// </summary>
        private float lastSetPosition = 1000;
        private long previousSendTime;
        private long elapsedTimeSinceLastCall;
        private long callTime = Timing.CurrentMilliseconds();
        private bool ready;

        public float lerpMultiplier = 1.5f;
        public float translateMultiplier = 1.0f;
        public bool setPosition;
        
        private Vector3 average = Vector3.zero;
        
        /// <summary>
        /// Holds the last three per-millisecond displacement vectors; the mean of these drives
        /// forward motion in Update.
        /// </summary>
        private readonly CircularCache<Vector3> distances = new CircularCache<Vector3>(3);

        protected override void Start()
        {
            base.Start();
            this.updatePosition = this.tf.localPosition;
            this.prevPosition = this.tf.localPosition;
        }

        private void Update()
        {
            // Until the first network update arrives there is no velocity or target, so nothing
            // moves.
            if (!this.ready)
            {
                return;
            }

            // Scales the lerp by the share of the update interval that this frame covers, e.g. 50
            // ms between updates at 60 fps gives 20 * 0.0167 ≈ 0.33.
            float lerpMult = (1000f / this.elapsedTimeSinceLastCall) * Time.smoothDeltaTime;
            // average is units per millisecond, so deltaTime * 1000 turns it into units for this
            // frame.
            this.tf.Translate(Vector2.up * this.average.y * Time.deltaTime * 1000 * this.translateMultiplier);
            
            float x = Mathf.Lerp(this.tf.localPosition.x, this.currentExactPosition.x,
                lerpMult * this.lerpMultiplier);

            // Only x is eased; y keeps the translated value and z is pinned to the prediction.
            this.tf.localPosition = new Vector3(x, this.tf.localPosition.y, this.updatePosition.z);
        }

        public override void SetNetworkPosition(Vector3 networkPosition, long sendTime)
        {
            // Workaround to not display "a:false" when behind host
            this.ready = true;
            if (!this.gameObject.activeSelf) this.gameObject.SetActive(true);

            Vector3 newPos = new Vector3(networkPosition.x, networkPosition.y + initialDeltaY, networkPosition.z);
            long currTime = Timing.CurrentMilliseconds();

            // Latency of this update in ms; it is truncated to int.
            int deltaArrivalTime = (int) (currTime - sendTime);

            this.elapsedTimeSinceLastCall = currTime - this.callTime;

            // Gap between the two remote send times, guarded against zero below so the division
            // cannot blow up.
            int localToRemote = (int) (sendTime - this.previousSendTime);

            if (localToRemote == 0)
            {
                localToRemote = 1;
            }

            // Shifts the exact positions before computing the displacement, so sideDir is always
            // current minus previous.
            this.previousExactPosition = this.currentExactPosition;
            this.currentExactPosition = newPos;

            this.prevPosition = this.updatePosition;
            // Available dist divided by time should give us a direction vector
            Vector3 sideDir = (this.currentExactPosition - this.previousExactPosition) / (float) localToRemote;
            
            // The first update after a spawn or a reuse has no earlier position, so it gives no
            // velocity sample.
            if (this.previousSendTime != 0)
            {
                distances.Add(sideDir);
                average = this.AverageVectors(distances.GetAllOrdered());
            }
            // Add extra distance based on how long we have to play "catch up"
            // Player might update again before you use up available display time: Thus we want to gulp the distance
            // Example might be player who is in tunnel, traveling the same speed. But on screen, there will be less time available
            // to travel on the same distance (perspective). This method neglects that effect, because networked object was coming from the tunnel with constant speed
            this.updatePosition = this.currentExactPosition + (average * deltaArrivalTime);
            // Extra position accounts for latency
            this.extraPosition = this.updatePosition + ((average * localToRemote) / 2);

            this.callTime = currTime;
            this.previousSendTime = sendTime;

            // Hard snap when forced, or once about a second of elapsed update time has built up
            // since the last snap.
            if (this.setPosition || this.lastSetPosition >= 1000)
            {
                this.tf.localPosition = this.updatePosition;
                this.lastSetPosition = 0;
            }
            else
            {
                this.lastSetPosition += this.elapsedTimeSinceLastCall;
            }
        }

        /// <summary>
        /// Called when the object leaves the viewport: the history is reset to the current
        /// transform and the y offset rises by one race height, so the averaged velocity does not
        /// include the jump distance.
        /// </summary>
        protected override void Jump()
        {
            OnViewportExit.Dispatch();
            this.prevPosition = this.tf.localPosition;
            this.previousExactPosition = this.prevPosition;
            this.currentExactPosition = this.prevPosition;
            this.updatePosition = this.tf.localPosition;
            this.extraPosition = this.updatePosition;
            this.initialDeltaY += this.raceHeight;
            this.distances.Clear();
        }

        /// <summary>
        /// Mirror of Jump for an object that falls too far behind: lowers the y offset by one race
        /// height and resets the history.
        /// </summary>
        protected override void JumpDown()
        {
            OnTooFarSignal.Dispatch();
            this.prevPosition =this.tf.localPosition;
            this.updatePosition = this.tf.localPosition;
            this.previousExactPosition = this.prevPosition;
            this.currentExactPosition = this.prevPosition;
            this.extraPosition = this.updatePosition;
            this.initialDeltaY -= this.raceHeight;
            this.distances.Clear();
        }

        /// <summary>
        /// Resets every cached position and the velocity history so a reused object starts fresh
        /// before it is hidden.
        /// </summary>
        internal void ClearAndHide()
        {
            this.tf.localPosition = Vector3.zero;
            this.prevPosition =this.tf.localPosition;
            this.updatePosition = this.tf.localPosition;
            this.previousExactPosition = this.prevPosition;
            this.currentExactPosition = this.prevPosition;
            this.extraPosition = this.updatePosition;
            this.distances.Clear();
            this.previousSendTime = 0;

            this.gameObject.SetActive(false);
        }

        private void DebugPosition()
        {
            Debug.Log("localPosition : " + this.tf.localPosition);
            Debug.Log("currentExactPosition : " + this.currentExactPosition);
            Debug.Log("updatePosition : " + this.updatePosition);
            Debug.Log("ExtraPosition : " + this.extraPosition);
            Debug.Log("AVERAGE Y : " + this.average.y);
            Debug.Log("callTime : " + this.callTime);
            Debug.Log("elapsed time since last call : " + this.elapsedTimeSinceLastCall);
            Debug.Log("***************************");
        }
    }
}
