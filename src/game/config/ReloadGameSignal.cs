/*
 * Signal with no payload that asks for the game to be reloaded.
 */
using strange.extensions.signal.impl;


namespace torverix.game.config
{
	public class ReloadGameSignal : Signal{}

}
