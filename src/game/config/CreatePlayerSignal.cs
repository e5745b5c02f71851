/*
 * Signals for the local player's lifecycle and boost: creation and its confirmation, destruction,
 * sending its transform as an update, boost level, activation and regeneration, and picking up a
 * bonus view.
 */
using torverix.cross.config;
using torverix.game.controllers;
using torverix.cross.utils;
using torverix.game.models;
using strange.extensions.signal.impl;

namespace torverix.game.config
{
    public class CreatePlayerSignal : Signal
    {
        public CreatePlayerSignal() { }
    }
    public class PlayerIsCreatedSignal : Signal { }
    public class DestroyPlayerSignal : Signal { }
    public class SendPlayerUpdateSignal : Signal<UnityEngine.Transform> { }
    public class UpdateBoostLevelSignal : Signal<float> { }
    public class ActivateBoostSignal : Signal { }

    public class RegenerateBoostSignal : Signal { }

    public class PlayerTakeBonusSignal : Signal<torverix.game.views.BonusView> { }
}
