/*
 * Builds a Road as a random walk: each item's position starts from the previous one's, and every
 * item gets type 0.
 */
using UnityEngine;

namespace torverix.cross.utils
{
    /// <summary>
    /// Makes random roads whose items move sideways step by step within -100 to 100.
    /// </summary>
    public class MapGenerator
    {
        public static Road GenerateRandom(int length, RoadConfig.RaceDifficulty difficulty)
        {
            int step = (int)difficulty;
            int position = 0;
            RoadItem[] items = new RoadItem[length];
            for (int i = 0; i < length; i++)
            {
                // The int Random.Range excludes its max, so step + 1 makes the change run from
                // -step to step; with NORMAL (5), a position of 98 plus 5 clamps to 100.
                position = System.Math.Clamp(position + Random.Range(-step, step + 1), -100, 100);
                items[i] = new RoadItem(position, 0);
            }
            Road road = new Road();
            road.RoadItems = items;
            return road;
        }
    }
}
