using torverix.cross.utils;
using torverix.game.models;
using strange.extensions.signal.impl;

namespace torverix.game.config
{
    /// <summary>
    /// Payload is the road and the objects placed on it, once the level is loaded.
    /// </summary>
    public class GameStartSignal : Signal<Road, GameObjectModel[]> { }
    public class GameOverSignal : Signal { }
    public class GameIsFullyReadySignal : Signal { }
    public class QuitGameSignal : Signal { }
}
