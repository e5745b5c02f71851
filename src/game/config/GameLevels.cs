namespace torverix.game.config
{
    /// <summary>
    /// The levels and the scene that holds each of them.
    /// </summary>
    public class GameLevels
    {
        public enum LevelName
        {
            NONE,
            FIRST_STAGE
        }

        /// <summary>
        /// Returns null for NONE.
        /// </summary>
        public static string GetLevelScene(LevelName level)
        {
            switch (level)
            {
                case LevelName.FIRST_STAGE:
                    return "level1";
                default:
                    return null;
            }
        }
    }
}
