/*
 * Strange signal type carrying a string and a float, in that order.
 */
using strange.extensions.signal.impl;

namespace torverix.common
{
	public class UpdateLoadingViewSignal:Signal<string, float>{}
}
