/*
 * Tests of race rules checked one piece at a time: the road's cycle of items, the object pool's
 * limit and return of objects, the wrap of static objects around the camera, and the boost gauge's
 * lower bound. The road and pool tests build their objects by hand and need no running race. The
 * wrap and boost tests first reach a running race through RaceTests.ToRaceAside, then move objects
 * or hold a key, step frames, and read the positions or the gauge.
 */
using System.Linq;
using torverix.common;
using torverix.cross.utils;
using torverix.game.config;
using torverix.game.views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The rules the race rests on: the road's wrap, the pool running out, the wrap of far objects, the boost's bounds.
	/// </summary>
	[Collection("game")]
	public class RaceRuleTests
	{
		[Fact]
		public void RoadCyclesThroughItsItemsAndResets()
		{
			// Three items: Next hands them out in order, then returns to the first, and
			// CurrentRoadItemIsLast holds only right after the third has been handed out.
			var items = new[] { new RoadItem(-5, 0), new RoadItem(0, 0), new RoadItem(5, 0) };
			var road = new Road { RoadItems = items };
			Assert.Same(items[0], road.Next());
			Assert.Same(items[1], road.Next());
			Assert.False(road.CurrentRoadItemIsLast());
			Assert.Same(items[2], road.Next());
			Assert.True(road.CurrentRoadItemIsLast());
			Assert.Same(items[0], road.Next());
			Assert.False(road.CurrentRoadItemIsLast());
			road.Next();
			// Reset after one Next makes the following Next start again from the first item.
			road.Reset();
			Assert.Same(items[0], road.Next());
		}

		[Fact]
		public void ObjectPoolRunsOutAndTakesObjectsBack()
		{
			// The engine is cleared so that no pool left by an earlier test is still in the scene.
			World.Clear();
			var go = new GameObject("Pool");
			// The object stays inactive while the prefabs and counts are set, so the pool's
			// startup code sees them only once it is activated below.
			go.SetActive(false);
			ObjectPool pool = go.AddComponent<ObjectPool>();
			pool.objectPrefabs = new[] { (GameObject)Resources.Load("map/Road_0", typeof(GameObject)) };
			pool.bufferCounts = new[] { 2 };
			go.SetActive(true);
			GameObject first = ObjectPool.Instance.GetObjectForType("Road_0", true);
			GameObject second = ObjectPool.Instance.GetObjectForType("Road_0", true);
			Assert.True(first.activeSelf && second.activeSelf && first != second);
			// With a buffer of 2, a third request that accepts only pooled objects (true) gets
			// null.
			Assert.Null(ObjectPool.Instance.GetObjectForType("Road_0", true));
			ObjectPool.Instance.PoolObject(first);
			Assert.False(first.activeSelf);
			// PoolObject deactivates the object and hands it back, so the next request returns
			// that same object.
			Assert.Same(first, ObjectPool.Instance.GetObjectForType("Road_0", true));
			// Passing false lets the pool make a new object when none is pooled.
			GameObject extra = ObjectPool.Instance.GetObjectForType("Road_0", false);
			Assert.True(extra != null && extra != first && extra != second);
		}

		[Fact]
		public void FarObjectsWrapByOneRaceHeightAndReplaceIntoTheRound()
		{
			RaceTests.ToRaceAside("Ann");
			float cam = World.Find<CameraView>().transform.position.y;
			var objects = World.All<StaticObjectView>().Take(3).Select(v => v.transform).ToArray();
			objects[0].localPosition = new Vector3(0, cam + 700, 0);
			objects[1].localPosition = new Vector3(0, cam - 700, 0);
			World.Step(40);
			// Traced: cam+700 wraps down to cam-300 and cam-700 wraps up to cam+300, a shift of
			// 1000 each way; the 0 means the values only need to match when rounded to whole
			// units.
			Assert.Equal(cam - 300, objects[0].localPosition.y, 0);
			Assert.Equal(cam + 300, objects[1].localPosition.y, 0);
			objects[2].localPosition = new Vector3(0, 2300, 0);
			RaceTests.Get<DynamicObjectReplaceSignal>().Dispatch(objects[2]);
			// The replace signal brings 2300 down to 300, two shifts of 1000.
			Assert.Equal(300f, objects[2].localPosition.y);
		}

		[Fact]
		public void BoostRunsOutWithoutGoingBelowZeroAndStopsRaisingSpeed()
		{
			RaceTests.ToRaceAside("Ann");
			CarController car = World.Find<CarController>();
			Image gauge = World.Find("BoostGauge").GetComponent<Image>();
			World.Run("key Space down");
			// At 1/60 s a frame, 260 frames hold boost for about 4.3 s; the gauge must end between
			// 0 and 0.01, not below 0, and MaxSpeed must stay near 200.
			World.Step(260);
			Assert.InRange(gauge.fillAmount, 0f, 0.01f);
			Assert.InRange(car.carConfig.MaxSpeed, 199f, 201f);
			// The key is released so that boost is not still held when the next test starts.
			World.Run("key Space up");
		}
	}
}
