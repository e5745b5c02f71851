/*
 * Shows a floating bonus label that rises for displayTime seconds each time it is enabled and then
 * hands its object back to ObjectPool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using torverix.common;
using strange.extensions.context.api;
using torverix.game.config;
using torverix.game.models;

namespace torverix.game.views {
    public class BonusUIPointView : View {
        private RectTransform rectTransform;
        public float displayTime = 1f;

        protected override void OnEnable() {
            base.OnEnable();
            rectTransform = GetComponent<RectTransform>();
            StartCoroutine(Recycle(displayTime));
        }

        /// <summary>
        /// The countdown reads the displayTime field. At 10 units per second, a displayTime of 1
        /// lifts the label about 10 units before it is pooled. Each enable, including reuse from
        /// the pool, starts a new run.
        /// </summary>
        private System.Collections.IEnumerator Recycle(float time) {
            float state = displayTime;
            while (state > 0f) {
                state -= Time.deltaTime;
                rectTransform.Translate(new Vector3(0f, 10f * Time.deltaTime, 0f));
                yield return new WaitForEndOfFrame();
            }
            ObjectPool.Instance.PoolObject(gameObject);
        }
    }
}
