using UnityEngine;
using strange.extensions.context.impl;

namespace torverix.common
{
	/// <summary>
	/// Base of every context: each context has its own StartContextSignal, dispatched once it
	/// has launched.
	/// </summary>
	public class SignalContext : MVCSContext
	{
		public SignalContext(MonoBehaviour contextView) : base(contextView)
		{
		}

		protected override void mapBindings()
		{
			base.mapBindings();
			injectionBinder.Bind<StartContextSignal>().ToSingleton();
		}

		public override void Launch()
		{
			base.Launch();
			injectionBinder.GetInstance<StartContextSignal>().Dispatch();
		}
	}
}
