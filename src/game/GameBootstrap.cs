using UnityEngine;
using strange.extensions.context.impl;
using torverix.game.context;

namespace torverix.game {
    /// <summary>
    /// Creates the game context once this scene object starts.
    /// </summary>
    public class GameBootstrap : ContextView {

        private void Start() {
            context = new GameContext(this);
        }
    }
}
