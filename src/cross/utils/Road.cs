namespace torverix.cross.utils
{
    /// <summary>
    /// The items of a race's road, handed out one after another and again from the first.
    /// </summary>
    public class Road
    {
        private int current = -1;

        public RoadItem[] RoadItems { get; set; }

        public RoadItem Next()
        {
            current = (current + 1) % RoadItems.Length;
            return RoadItems[current];
        }

        /// <summary>
        /// True when the item last given by Next is the road's last one.
        /// </summary>
        public bool CurrentRoadItemIsLast()
        {
            return current == RoadItems.Length - 1;
        }

        /// <summary>
        /// The next call to Next gives the first item again.
        /// </summary>
        public void Reset()
        {
            current = -1;
        }
    }
}
