using UnityEngine;
using strange.extensions.mediation.impl;
using torverix.common;

namespace torverix.cross.views
{
	/// <summary>
	/// Mediator for a canvas : sets its camera to the main camera unless changes are locked
	/// </summary>
	public class CanvasMediator : Mediator
	{
		[Inject]
		public CanvasView view { get; set; }

		[Inject(CommonElements.MAIN_CAMERA)]
		public Camera mainCamera { get; set; }

		public override void OnRegister()
		{
			if (view.authorizeChanges)
			{
				view.SetCamera(mainCamera);
			}
		}
	}
}
