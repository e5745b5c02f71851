namespace torverix.game.config
{
    /// <summary>
    /// Kind of a race object, named as the server names it.
    /// </summary>
    public class GameElementType
    {
        public static readonly GameElementType PLAYER = new GameElementType("player");
        public static readonly GameElementType OBJECT = new GameElementType("object");
        public static readonly GameElementType BONUS = new GameElementType("bonus");

        private readonly string name;

        private GameElementType(string name)
        {
            this.name = name;
        }

        public string GetName()
        {
            return name;
        }

        /// <summary>
        /// Returns null for a name the game does not know.
        /// </summary>
        public static GameElementType GetByName(string name)
        {
            foreach (GameElementType type in new GameElementType[] { PLAYER, OBJECT, BONUS })
            {
                if (type.name == name)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
