namespace torverix.cross.utils
{
    public class RoadConfig
    {
        /// <summary>
        /// The value is the largest sideways change between two road items.
        /// </summary>
        public enum RaceDifficulty
        {
            NORMAL = 5
        }
    }
}
