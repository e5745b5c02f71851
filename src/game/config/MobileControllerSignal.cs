/*
 * Signals for an integer mobile input code, a camera follow target, a level jump with position and
 * height, and dynamic object jumps and replacements.
 */
using torverix.game.controllers;
using strange.extensions.signal.impl;

namespace torverix.game.config
{
    public class MobileControllerSignal : Signal<int> { }
    
    public class CameraFollowTransformSignal : Signal<UnityEngine.Transform> { }
    public class JumpLevelToZeroSignal : Signal<UnityEngine.Vector3, float> { }

    public class DynamicObjectJumpSignal : Signal<UnityEngine.Transform, bool> { }
    public class DynamicObjectReplaceSignal : Signal<UnityEngine.Transform> { }
}
