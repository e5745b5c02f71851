/*
 * Tests single rules outside a full race: control options, value clamping, clock digits, JSON
 * getters, a ring buffer, UI widgets, canvas placement, scene helpers and name checks. Most build
 * small objects in an empty World and call them directly. A few go through the menu or a race.
 * Options live in PlayerPrefs and carry over between tests, so Dispose restores the defaults after
 * each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torverix.common;
using torverix.game.models;
using torverix.game.views;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	[Collection("game")]
	public class RuleTests : IDisposable
	{
		public void Dispose() { Ctx.Defaults(); }

		[Fact]
		public void InvertedKnobControlsMoveAndSteerTheCar()
		{
			// Sound on, control mode 0 and inverted controls are stored before the race reads
			// them. Inverted controls put the knob on the right and leave no button container.
			Ctx.Options(true, 0, true);
			World.ToRace("Kit");
			Assert.Equal(new Vector2(500, -250), World.Find("KnobContainer").GetComponent<RectTransform>().anchoredPosition);
			Assert.Null(World.Find("ButtonContainer"));
			Transform car = World.Find<PlayerView>().transform;
			float x = car.position.x;
			// A 300-pixel drag to the right makes the car move right within 20 frames.
			Drag(World.Find("Knob"), new Vector2(300, 0));
			World.Step(20);
			Assert.True(car.position.x > x + 0.5f, "the car went right");
		}

		[Fact]
		public void BoostStaysBetween0And100()
		{
			var player = new PlayerModel();
			player.Boost = -5;
			// The setter clamps values to the range 0 to 100.
			Assert.Equal(0, player.Boost);
			player.Boost = 250;
			Assert.Equal(100, player.Boost);
			player.Boost = 42;
			Assert.Equal(42, player.Boost);
		}

		[Fact]
		public void TimingPrecisionKeepsTheLastDigitsOfTheServerClock()
		{
			try
			{
				Timing.SetServerTime(1234567890123);
				// Precision 5 keeps the last six digits of 1234567890123, which are 890123. The
				// range allows for the clock advancing since it was set. GetNetworkTiming returns
				// digits in the same range.
				Assert.InRange(Timing.GetCurrentMillisPrecision(5), 890123, 899999);
				Assert.InRange(Timing.GetNetworkTiming(), 890123, 899999);
				// Precision 2 keeps the last three digits, 123.
				Assert.InRange(Timing.GetCurrentMillisPrecision(2), 123, 999);
			}
			finally { Timing.SetServerTime(Timing.GetCurrentUnixTimestampMillis()); }
		}

		[Fact]
		public void NetworkEventGettersKeepDefaultsAndRejectWrongTypes()
		{
			var data = new JSONObject("{\"time\":\"1234\",\"id\":7,\"ok\":true,\"name\":\"Al\",\"word\":\"x\",\"o\":{}}");
			Assert.Equal(7, NetworkEvent.GetInt("id", data));
			Assert.True(NetworkEvent.GetBool("ok", data));
			Assert.Equal("Al", NetworkEvent.GetString("name", data));
			Assert.Equal(1234, NetworkEvent.GetStringAsInt("time", data));
			Assert.Equal(1234L, NetworkEvent.GetStringAsLong("time", data));
			// Missing keys give default values: 0, 0f, false and an empty string.
			Assert.Equal(0, NetworkEvent.GetInt("none", data));
			Assert.Equal(0f, NetworkEvent.GetFloat("none", data));
			Assert.False(NetworkEvent.GetBool("none", data));
			Assert.Equal("", NetworkEvent.GetString("none", data));
			// A non-numeric string throws FormatException. Get<int> on a JSON object throws
			// JsonException.
			Assert.Throws<FormatException>(() => NetworkEvent.GetStringAsInt("word", data));
			Assert.Equal(7, NetworkEvent.Get<int>("id", data));
			Assert.Throws<JsonException>(() => NetworkEvent.Get<int>("o", data));
		}

		[Fact]
		public void CircularCacheKeepsTheLastItemsInOrder()
		{
			var cache = new CircularCache<int>(3);
			// With room for 3, adding 1 to 5 leaves 3, 4 and 5, oldest first.
			for (int i = 1; i <= 5; i++) cache.Add(i);
			Assert.Equal(new[] { 3, 4, 5 }, cache.GetAllOrdered());
			Assert.Equal(new[] { 5, 4, 3 }, cache.GetAllOrderedInverted());
			Assert.Equal(new[] { 3, 4, 5 }, cache.ToArray());
		}

		[Fact]
		public void ToggleButtonWrapsBothWays()
		{
			World.Clear();
			var go = new GameObject("Toggle");
			// The object stays inactive until states and displayText are set, so the component's
			// start-up runs with both in place.
			go.SetActive(false);
			ToggleButton toggle = go.AddComponent<ToggleButton>();
			toggle.states = new[] { "a", "b", "c" };
			toggle.displayText = go.AddComponent<Text>();
			go.SetActive(true);
			var changes = new List<int>();
			toggle.onStateChanged.AddListener(changes.Add);
			// From the first state, Previous wraps to index 2 ("c"). Next wraps to 0, and the
			// button click advances to 1 ("b"), which gives the recorded changes 2, 0, 1.
			toggle.Previous();
			Assert.Equal("c", toggle.displayText.text);
			toggle.Next();
			go.GetComponent<Button>().OnPointerClick(null);
			Assert.Equal("b", toggle.displayText.text);
			Assert.Equal(new[] { 2, 0, 1 }, changes);
		}

		[Fact]
		public void KnobDraggedFarStaysOnItsCircle()
		{
			World.Clear();
			var zone = new GameObject("Zone").AddComponent<RectTransform>();
			zone.sizeDelta = new Vector2(200, 200);
			var knobGo = new GameObject("Knob");
			knobGo.AddComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
			knobGo.transform.SetParent(zone, false);
			KnobControl knob = knobGo.AddComponent<KnobControl>();
			knob.parentZone = zone;
			// A knob without a zone starts too, with no error in the log.
			new GameObject("Alone").AddComponent<RectTransform>().gameObject.AddComponent<KnobControl>();
			// Standard error is captured only for the first frame, when both knobs start.
			var log = new System.IO.StringWriter();
			System.IO.TextWriter stderr = Console.Error;
			Console.SetError(log);
			World.Step();
			Console.SetError(stderr);
			Assert.DoesNotContain("Exception", log.ToString());
			Drag(knobGo, new Vector2(300, 400));
			// The knob's radius is (200 − 60) / 2 = 70. The drag's direction (0.6, 0.8) times 70
			// gives (42, 56).
			Assert.Equal(42f, knobGo.transform.localPosition.x, 3);
			Assert.Equal(56f, knobGo.transform.localPosition.y, 3);
			// Delta is the knob's offset as a fraction of that radius, so on the circle its length
			// is 1.
			Assert.InRange(knob.Delta.magnitude, 0.99f, 1.0001f);
		}

		[Fact]
		public void CanvasToolsPlaceOnTheCanvasAndItsEdge()
		{
			World.Clear();
			var canvas = new GameObject("Canvas").AddComponent<RectTransform>();
			canvas.sizeDelta = new Vector2(800, 600);
			Camera cam = new GameObject("Camera").AddComponent<Camera>();
			cam.transform.position = new Vector3(0, 0, -10);
			Transform target = new GameObject("Target").transform;
			target.position = new Vector3(5 * cam.aspect / 2, 2.5f, 0);
			Vector2 screen = CanvasTools.ScreenPosition(cam, canvas, target);
			Assert.Equal(200f, screen.x, 3);
			// The expected (200, 150) is a quarter of the 800 × 600 canvas in each axis.
			Assert.Equal(150f, screen.y, 3);
			// The point is scaled along its own direction until x meets the half width of 400. The
			// factor of 0.5 turns y 100 into 50.
			Assert.Equal(new Vector2(400, 50), CanvasTools.IndicatorPosition(canvas, new Vector2(800, 100)));
			Assert.Equal(new Vector2(-60, -310), CanvasTools.IndicatorPosition(canvas, new Vector2(-100, -600), 10));
			// The point (400, 0) counts as off screen, while the target's own screen point does
			// not.
			Assert.True(CanvasTools.IsOutOfScreen(cam, canvas, new Vector2(400, 0), target.position));
			Assert.False(CanvasTools.IsOutOfScreen(cam, canvas, screen, target.position));
			// An indicator to the left is turned a quarter from pointing up.
			Quaternion left = CanvasTools.IndicatorRotation(new Vector2(-100, 0));
			Assert.Equal(Quaternion.Euler(0, 0, 90).z, left.z, 4);
			Assert.Equal(Quaternion.Euler(0, 0, 90).w, left.w, 4);
		}

		[Fact]
		public void ScenePartsKeepTheirObjectAndPlaceTheirViews()
		{
			World.Clear();
			var kept = new GameObject("Kept");
			// A single scene load keeps this object and removes Panel.
			kept.AddComponent<DoNotDestroyOnLoad>();
			var panel = new GameObject("Panel").AddComponent<RectTransform>();
			panel.position = new Vector3(3, 4, 0);
			var view = new GameObject("View").AddComponent<RectTransform>();
			view.localScale = new Vector3(2, 2, 1);
			view.position = new Vector3(5, 5, 0);
			// The source view is inactive and carries its own scale and position.
			view.gameObject.SetActive(false);
			var views = panel.gameObject.AddComponent<InstantiateViews>();
			views.viewsToInstantiate = new[] { view.gameObject };
			World.Step();
			RectTransform copy = panel.Cast<Transform>().OfType<RectTransform>().Single();
			// The copy placed under the panel has a zero anchored position and unit scale, not the
			// source's values.
			Assert.Equal(Vector2.zero, copy.anchoredPosition);
			Assert.Equal(Vector3.one, copy.localScale);
			SceneManager.LoadSceneAsync("splash", LoadSceneMode.Single);
			World.Step();
			Assert.NotNull(World.Find("Kept"));
			Assert.Null(World.Find("Panel"));
		}

		[Fact]
		public void PlayWithABlankOrLongNameOnlyShakesTheField()
		{
			World.ToMenu();
			InputField field = World.Find("NameField").GetComponent<InputField>();
			var logins = new List<NetworkEvent>();
			bool answered = false;
			Ctx.Get<INetwork>().Listen("player:login", logins.Add);
			Ctx.Get<INetwork>().Listen("server:time", e => answered = true);
			// A name of spaces and a nine-character name are both refused.
			foreach (string name in new[] { "  ", "NineChars" })
			{
				// The trigger is reset first so LastTrigger reflects this click alone.
				field.animator.SetTrigger("none");
				field.text = name;
				World.Run("click PlayButton");
				Assert.Equal("SetError", field.animator.LastTrigger);
			}
			// A server:time round trip gives the network time to deliver anything the clicks sent
			// before the logins are checked empty.
			Ctx.Get<INetwork>().Send("server:time", new JSONObject());
			World.Until(() => answered, "the server's answer");
			Assert.Empty(logins);
		}

		static void Drag(GameObject knob, Vector2 delta)
		{
			// Sends one drag with this delta to the object's drag handlers through the current
			// EventSystem.
			ExecuteEvents.Execute(knob, new PointerEventData(EventSystem.current) { delta = delta }, ExecuteEvents.dragHandler);
		}
	}
}
