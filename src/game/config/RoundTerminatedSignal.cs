/*
 * The round signals carry a round number as an int; the race-ready signal carries nothing.
 */
using strange.extensions.signal.impl;


namespace torverix.game.config
{
	public class RoundTerminatedSignal : Signal<int>{}
	public class StartRoundSignal : Signal<int>{}
	public class RaceIsReadySignal : Signal { }
}
