/*
 * Exercises CircularCache with Vector3 items at a capacity of 5. Each test fills the cache partly,
 * fully or past its capacity, then enumerates it or reads an ordered copy. No result is checked,
 * so a test only shows that the calls run without an exception.
 */
using UnityEngine;
using torverix.common;
using torverix.test.tools;


namespace torverix.test.common
{
    class CircularCacheTest
    {
        [Test]
        public void CheckSizeAndCapacity()
        {
            // Two adds leave the cache below its capacity of 5.
            CircularCache<Vector3> tests = new CircularCache<Vector3>(5);

            tests.Add(Vector3.one);
            tests.Add(Vector3.one);
        }


        [Test]
        public void GetAtTest()
        {
            CircularCache<Vector3> tests = new CircularCache<Vector3>(5);

            // Mixed zero and one values fill all 5 slots.
            tests.Add(Vector3.zero);
            tests.Add(Vector3.one);
            tests.Add(Vector3.zero);
            tests.Add(Vector3.one);
            tests.Add(Vector3.one);
        }


        [Test]
        public void CircularPushDatas()
        {
            CircularCache<Vector3> tests = new CircularCache<Vector3>(5);

            tests.Add(Vector3.one);
            tests.Add(Vector3.one);
            tests.Add(Vector3.one);
            tests.Add(Vector3.one);
            tests.Add(Vector3.one);
            // The sixth and seventh adds go past the capacity of 5.
            tests.Add(Vector3.zero);
            tests.Add(Vector3.zero);
        }


        [Test]
        public void EnumerateCache()
        {
            CircularCache<Vector3> tests = new CircularCache<Vector3>(5);

            tests.Add(Vector3.zero);
            tests.Add(Vector3.one);
            tests.Add(Vector3.zero);
            tests.Add(Vector3.zero);
            tests.Add(Vector3.zero);

            int count = 0;
            // Counts the items the cache enumerates; count is not compared afterwards.
            foreach (Vector3 v in tests)
            {
                count++;
            }
        }


        [Test]
        public void GetItemsOlderToNewer()
        {
            CircularCache<Vector3> tests = new CircularCache<Vector3>(5);

            tests.Add(Vector3.zero);
            tests.Add(Vector3.one);
            tests.Add(Vector3.zero);
            tests.Add(Vector3.zero);
            tests.Add(Vector3.zero);

            // The copy is taken once all 5 slots are filled, and the empty loop only walks its
            // length.
            Vector3[] list = tests.GetAllOrdered();

            for (int i = 0; i < list.Length; i++)
            {
            }
        }


        [Test]
        public void GetItemsNewerToOlder()
        {
            CircularCache<Vector3> tests = new CircularCache<Vector3>(5);

            tests.Add(Vector3.zero);
            tests.Add(Vector3.one);
            tests.Add(Vector3.zero);
            tests.Add(Vector3.zero);
            tests.Add(Vector3.zero);

            // The same five adds as the previous test, read through the inverted copy instead.
            Vector3[] list = tests.GetAllOrderedInverted();

            for (int i = 0; i < list.Length; i++)
            {
            }
        }
    }
}
