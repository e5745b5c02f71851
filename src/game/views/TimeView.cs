/*
 * Shows a lap timer in tenths of a second. Trigger colliders at the start and end lines start or
 * restart the timing when an object tagged as the player enters them. Update redraws the text no
 * more than ten times a second. OnGameOver stops the timer and resets the text.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using torverix.common;

namespace torverix.game.views
{
    public class TimeView : View
    {
        public Text timeText;

        private float previous;
        private float start;
        private bool started;
        public ColliderHandler startCollider;
        public ColliderHandler endCollider;

        protected override void Start()
        {
            base.Start();

            timeText.text = "0.00";
            startCollider.enterTriggerSignal.AddListener(OnRoundStart);
            endCollider.enterTriggerSignal.AddListener(OnRoundEnd);
        }

        // Update is called once per frame
        void Update()
        {
            if (!started)
            {
                return;
            }

            float now = Time.time;

            // The text is redrawn at most once every 0.1 seconds.
            if (now - previous < 0.1f)
            {
                return;
            }

            // The elapsed time is cut down to tenths, not rounded. For example, 3.47 s becomes
            // 34.7, then 34 as an int, then 3.4.
            float n = (int)((now - start)*10) / 10f;
            // Whole numbers would print without a decimal, so ".0" is added. For example, 3 is
            // shown as "3.0".
            if (n % 1f == 0f)
            {
                timeText.text = n + ".0";
            } else
            {
                timeText.text = n + "";
            }
            

            previous = now;

        }

        private void OnRoundStart(Collider2D coll)
        {
            if (started)
            {
                return;
            }

            if (coll.gameObject.tag != CommonTags.PLAYER)
            {
                return;
            }

            OnStartRound(0);

        }

        private void OnRoundEnd(Collider2D coll)
        {
            if (!started)
            {
                return;
            }


            // An end-line hit is ignored during the first 5 seconds after the start. The check
            // uses previous, the time of the last redraw, rather than the current time.
            if (previous - start < 5)
            {
                return;
            }


            if (coll.gameObject.tag != CommonTags.PLAYER)
            {
                return;
            }

            OnRoundTerminated(0);

        }


        internal void OnStartRound(int round)
        {
            start = Time.time;
            previous = start;
            started = true;
        }
        internal void OnRoundTerminated(int round)
        {
            // The timing restarts here, so the end of one round also starts the next one.
            start = Time.time;
            previous = start;
            started = true;
        }

        internal void OnGameOver()
        {
            started = false;
            timeText.text = "0.0";
        }



    }
}
