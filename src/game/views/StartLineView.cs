/*
 * Reports a player crossing the start line through OnPlayerTriggerEnter, at most once per second.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using torverix.common;
using torverix.cross.config;
using torverix.game.config;

namespace torverix.game.views
{
    public class StartLineView : strange.extensions.mediation.impl.View
    {
        internal Signal OnPlayerTriggerEnter = new Signal();

        private bool isActive = true;
        private long lastTouch = 0;

        private void OnTriggerEnter2D(Collider2D other)
        {
            // A trigger counts only while isActive, when more than 1000 ms have passed since the
            // last accepted one, and when the other collider is on the player layer. This keeps a
            // single crossing from firing repeatedly.
            if (isActive && 
                Timing.CurrentMilliseconds() - this.lastTouch > 1000 * 1 &&
                other.gameObject.layer == GameLayers.Player.layer)
            {
                this.lastTouch = Timing.CurrentMilliseconds();
                this.OnPlayerTriggerEnter.Dispatch();
            }
        }

        internal void SetActive()
        {
            this.isActive = true;
        }
    }
}
