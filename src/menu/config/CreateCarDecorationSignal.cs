/*
 * Carries a spawn position. MenuContext binds it to CarEmitterCommand.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace torverix.menu.config {
    public class CreateCarDecorationSignal : Signal<Vector3>
    {}
}
