using UnityEngine;
using strange.extensions.mediation.impl;

namespace torverix.cross.views
{
	/// <summary>
	/// A canvas that renders through a camera. Its mediator gives it the main camera while
	/// authorizeChanges is true; a level sets its own camera and clears the flag.
	/// </summary>
	public class CanvasView : View
	{
		public bool authorizeChanges = true;

		public void SetCamera(Camera cam)
		{
			GetComponent<Canvas>().worldCamera = cam;
		}
	}
}
