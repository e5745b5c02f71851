/*
 * Plays an explosion made of child Animators and then destroys itself. On Start, each Animator
 * gets its Explode trigger after a random delay. The whole object is destroyed after half a second
 * per Animator, or at once when it has none.
 */
using System;
using System.Collections;
using UnityEngine;
using strange.extensions.signal.impl;

namespace torverix.game.views
{
    public class CarExplosionView : strange.extensions.mediation.impl.View
    {
        private Animator[] anims;
        private int count = 0;

        protected override void Start()
        {
            base.Start();
            this.anims = GetComponentsInChildren<Animator>();
            this.count = this.anims.Length;
            if (this.count == 0)
            {
                Clear();
            }
            foreach (Animator a in this.anims)
            {
                // The integer Range excludes its maximum, so the delay runs from 0 to 0.499
                // seconds.
                float itemGap = (UnityEngine.Random.Range(0, 500)) / 1000f;
                StartCoroutine(ShowAndDie(a, itemGap));
            }
            // Example: four Animators destroy the object after 2 seconds, long after the last
            // trigger.
            Invoke("Clear", this.count * 0.5f);
        }

        private IEnumerator ShowAndDie(Animator anim, float seconds)
        {
            // Show item only after random time
            yield return new WaitForSeconds(seconds);
            anim.SetTrigger("Explode");
        }

        private void Clear()
        {
            Destroy(this.gameObject);
        }
    }
}
