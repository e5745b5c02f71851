using strange.extensions.mediation.impl;

namespace torverix.cross.views
{
	/// <summary>
	/// Mediator for the loading screen; the loading commands drive the view directly.
	/// </summary>
	public class LoadingMediator : Mediator
	{
		[Inject]
		public LoadingView view { get; set; }

		public override void OnRegister()
		{
		}

		public override void OnRemove()
		{
		}
	}
}
