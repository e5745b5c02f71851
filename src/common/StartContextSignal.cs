/*
 * Strange signal type with no payload; listeners take no arguments.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace torverix.common
{
	public class StartContextSignal:Signal {}
}
