/*
 * Carries a player name. MenuContext binds it to LoginToServerCommand.
 */
using strange.extensions.signal.impl;

namespace torverix.menu.config {
    public class LoginToServerSignal : Signal<string> { }
}
