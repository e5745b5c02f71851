/*
 * Strange signal type whose only payload is a bool handed to listeners.
 */
using strange.extensions.signal.impl;

namespace torverix.common
{
	public class ChangeConnectionStatusSignal:Signal<bool>{}
}
