using strange.extensions.mediation.impl;


namespace torverix.menu.views
{
	/// <summary>
	/// Mediator for the menu decoration car : link views to context
	/// </summary>
	public class CarDecorationMediator : Mediator
	{
		/// <summary>
		/// Only the view is injected. No signals are wired, so registering and removing do nothing.
		/// </summary>
		[Inject]
		public CarDecorationView view { get; set; }


		public override void OnRegister()
		{
		}


		public override void OnRemove()
		{
		}
	}
}
