using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace torverix.cross.views
{
	/// <summary>
	/// The loading screen: a status text and a progress bar filled from 0 to 1.
	/// </summary>
	public class LoadingView : View
	{
		public Text status;
		public Image progressBar;

		public void SetStatus(string text, float progress)
		{
			status.text = text;
			progressBar.fillAmount = progress;
		}
	}
}
