/*
 * Carries a login success flag, the player's name and the player's ID. These are injected into
 * LoginResponseCommand.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace torverix.menu.config {
    public class PlayerLoggedSignal : Signal<bool, string, int>
    {}
}
