using strange.extensions.signal.impl;
namespace torverix.common
{
	/// <summary>
	/// Payload pairs a CommonScreens value with a bool, in that order.
	/// </summary>
	public class LoadContextSignal:Signal<CommonScreens,bool>{}
}
