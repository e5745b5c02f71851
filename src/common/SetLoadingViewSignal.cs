using strange.extensions.signal.impl;

namespace torverix.common
{
	///<summary>
	///Dispatched when loadingView must be displayed.
	///</summary>
	public class SetLoadingViewSignal:Signal{}
}
