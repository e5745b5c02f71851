namespace torverix.cross.utils
{
    /// <summary>
    /// One piece of road: its sideways position (-100 to 100) and its type (the prefab Road_type).
    /// </summary>
    public class RoadItem
    {
        private readonly int position;
        private readonly int type;

        public RoadItem(int position, int type)
        {
            this.position = position;
            this.type = type;
        }

        public int GetPosition()
        {
            return position;
        }

        /// <summary>
        /// Hides object.GetType: callers build the prefab name from this number.
        /// </summary>
        public new int GetType()
        {
            return type;
        }
    }
}
