/*
 * Strange signal type carrying one CommonScreens value to its listeners.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace torverix.common
{
	public class DestroyContextSignal:Signal<CommonScreens> {}
}
