/*
 * Three Strange signal types: int; int with bool; int with float.
 */
using strange.extensions.signal.impl;
namespace torverix.common
{
	public class GameInputSignal : Signal<int>{}

	public class InputButtonSignal : Signal<int,bool>{}

	public class InputAxisSignal : Signal<int,float>{}
}
