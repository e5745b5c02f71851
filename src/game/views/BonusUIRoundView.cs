/*
 * Each time it is enabled, this UI element drifts upward for displayTime seconds and then returns
 * itself to the shared object pool.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using torverix.common;


namespace torverix.game.views
{
	public class BonusUIRoundView: View
	{
		private RectTransform rectTransform;
		public float displayTime = 2.0f;

		public BonusUIRoundView () {}

		protected override void OnEnable ()
		{
			base.OnEnable ();

			this.rectTransform = this.GetComponent<RectTransform>();

			StartCoroutine(Recycle(displayTime));
		}


		IEnumerator Recycle (float time)
		{
				float state =		displayTime;
				while (state > 0.0f) {
						state -= Time.deltaTime;
						// Scaling by deltaTime gives a steady 10 units per second, so 2 seconds
						// moves about 20 units.
						this.rectTransform.Translate (new Vector3 (0, 10 * Time.deltaTime, 0));
						yield return new WaitForEndOfFrame ();
				}
				// Pooling ends the display; re-enabling starts a fresh countdown.
				ObjectPool.Instance.PoolObject(this.gameObject);
		}
	}
}
