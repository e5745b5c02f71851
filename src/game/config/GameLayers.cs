using UnityEngine;

namespace torverix.game.config
{
    /// <summary>
    /// Physics layers the game compares objects with.
    /// </summary>
    public class GameLayers
    {
        public static readonly GameLayers Player = new GameLayers("Player");

        private readonly string name;

        private GameLayers(string name)
        {
            this.name = name;
        }

        public int layer
        {
            get { return LayerMask.NameToLayer(name); }
        }
    }
}
