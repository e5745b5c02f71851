using strange.extensions.signal.impl;

namespace torverix.common
{
	/// <summary>
	/// Tells the loading view that it should close itslf (with annimations)
	/// </summary>
	public class RemoveLoadingViewSignal:Signal{}
}
