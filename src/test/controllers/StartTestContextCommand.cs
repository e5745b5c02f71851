/*
 * Runs when the test context starts: it logs a start message, then calls the map generator test
 * and each CircularCacheTest method directly, in a fixed order, on new instances.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.test.cross.utils;
using torverix.test.common;


namespace torverix.test.controllers
{
    class StartTestContextCommand : Command
    {
        public override void Execute()
        {
            Debug.Log("Starting tests...");

            // Generates a random road; passes unless generation throws.
            MapGeneratorTest mapGeneratorTest = new MapGeneratorTest();
            mapGeneratorTest.GenerateRandom();

            // An exception from any call stops the tests after it from running.
            CircularCacheTest circularCacheTest = new CircularCacheTest();
            circularCacheTest.CheckSizeAndCapacity();
            circularCacheTest.CircularPushDatas();
            circularCacheTest.EnumerateCache();
            circularCacheTest.GetAtTest();
            circularCacheTest.GetItemsNewerToOlder();
            circularCacheTest.GetItemsOlderToNewer();
        }
    }
}
