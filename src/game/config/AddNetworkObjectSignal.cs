/*
 * Signals for the networked race: spawning and removing remote objects, remote player updates,
 * score lists, a player's death, and the end of a game with or without winners.
 */
using torverix.cross.config;
using torverix.game.controllers;
using torverix.game.models;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace torverix.game.config
{
    /// <summary>
    /// Its three payloads (model, element type and resource path) fill the matching injected
    /// properties of AddNetworkObjectCommand when the two are bound.
    /// </summary>
    public class AddNetworkObjectSignal : Signal<NetworkObjectModel, GameElementType, string> { }

    public class RemoveNetworkObjectSignal : Signal<int, GameElementType> { }
    public class OtherPlayerUpdateSignal : Signal<NetworkObjectModel, long> { }
    public class PlayerScoreUpdateSignal : Signal<NetworkPlayerModel> { }
    public class OtherPlayerScoreUpdateSignal : Signal<List<NetworkPlayerModel>> { }
    public class PlayerDeadSignal : Signal<NetworkPlayerModel> { }
    public class GameFinishSignal : Signal { }
    public class GameFinishWithWinnerSignal : Signal<List<NetworkPlayerModel>> { }

}
