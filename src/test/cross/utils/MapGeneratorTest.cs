/*
 * Builds one random road, passing 1000 and NORMAL difficulty; the road is never inspected.
 */
using torverix.cross.models;
using torverix.cross.utils;

using torverix.test.tools;


namespace torverix.test.cross.utils
{
    class MapGeneratorTest
    {
        [Test]
        public void GenerateRandom()
        {
            Road road = MapGenerator.GenerateRandom(1000, RoadConfig.RaceDifficulty.NORMAL);
        }
    }
}
