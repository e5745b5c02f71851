/*
 * Each test puts the game into a race through the shared World helper, often joins a second client
 * named Bob to the same room at the fixture's URL, then steps frames with World.Step or
 * World.Until and checks scene objects, UI text, playing audio and the messages Bob's Peer
 * received. The helpers resolve models from the GameBootstrap context, search Peer.Received under
 * a lock on that list, and find views by type or name. The "game" collection keeps these tests
 * from running in parallel with others that share the one World. Most tests begin with
 * ToRaceAside, so the car drives along the right edge.
 */
using System.Linq;
using strange.extensions.context.impl;
using torverix.cross.models;
using torverix.game;
using torverix.game.views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The race, from the start to the finish and back to the menu, driven through the host's scenes, the frame loop and the server stand-in.
	/// </summary>
	[Collection("game")]
	public class RaceTests
	{
		readonly string url;

		public RaceTests(ServerFixture fixture)
		{
			// The fixture supplies the address that every Peer made by Bob connects to.
			url = fixture.Url;
		}

		// Helpers: the race with the car steered to the right edge, away from the road's objects.
		internal static void ToRaceAside(string name)
		{
			World.ToRace(name);
			// Holding the key for 60 frames carries the car past x = 10, which the driving test
			// checks. Releasing it stops the steering for the frames that follow.
			World.Run("key RightArrow down");
			World.Step(60);
			World.Run("key RightArrow up");
		}

		internal static T Get<T>()
		{
			// Resolves from the race scene's GameBootstrap, so it only works while a race is
			// loaded. Menu-wide services are reached through Ctx instead.
			return ((MVCSContext)World.Find<GameBootstrap>().context).injectionBinder.GetInstance<T>();
		}

		internal static string Text(string name)
		{
			return World.Find(name).GetComponent<Text>().text;
		}

		internal static Peer Bob(string url, bool ready)
		{
			var bob = new Peer(url);
			bob.Send("player:login", "{\"name\":\"Bob\"}");
			bob.Send("room:join", "{\"name\":\"default\"}");
			// Waiting for the join reply means a caller can read the room's objects from it as
			// soon as Bob returns.
			World.Until(() => bob.Got("room:join") != null, "Bob in the room");
			// The ready message places Bob's car at x 3, y 20. The crash test relies on that y.
			if (ready) bob.Send("player:ready", "{\"x\":3,\"y\":20,\"t\":\"0\",\"r\":0,\"res\":\"player/Car\",\"type\":\"player\"}");
			return bob;
		}

		static int Count(Peer peer, string name)
		{
			// Counts every message of that name rather than fetching one. This lets a second
			// race:object:add after a respawn be told apart from the first.
			lock (peer.Received) return peer.Received.Count(r => r.name == name);
		}

		static GameObject Obstacle()
		{
			// First throws if no static object is on the Obstacle layer. Tests move the result
			// onto the car to cause a crash.
			return World.All<StaticObjectView>().First(v => v.gameObject.layer == LayerMask.NameToLayer("Obstacle")).gameObject;
		}

		static System.Collections.Generic.List<GameObject> Roads()
		{
			// Only active roads count here. The wrap test also counts inactive Road_0 objects, to
			// bound how many exist.
			return UnityEngine.Engine.Objects.Where(o => o.name == "Road_0" && o.activeInHierarchy).ToList();
		}

		static bool Got(Peer peer, string name, System.Func<System.Text.Json.Nodes.JsonNode, bool> match)
		{
			// Matches any received message of that name whose data passes the predicate. A wait
			// can therefore target one specific update instead of the first one.
			lock (peer.Received) return peer.Received.Any(r => r.name == name && match(r.data));
		}

		static bool Playing(string clip)
		{
			return World.All<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
		}

		[Fact]
		public void GameStartBuildsTheRaceAndAnnouncesTheCar()
		{
			World.Clear();
			// Bob joins before Ann's race is built, so his join reply lists the room's objects.
			// Its non-player entries must equal the StaticObjectView count below.
			using (var peer = Bob(url, false))
			{
				World.ToRace("Ann");
				World.Until(() => peer.Got("race:object:add") != null, "player:ready at the server");
				var add = peer.Got("race:object:add");
				Assert.Equal("Ann", (string)add["name"]);
				// Ann's car is announced at the origin, before any driving.
				Assert.Equal(0f, (float)add["position"]["x"]);
				Assert.Equal(0f, (float)add["position"]["y"]);
				Assert.True(Roads().Count >= 3);
				Assert.Equal(peer.Got("room:join")["room"]["objects"].AsArray().Count(o => (string)o["type"] != "player"), World.All<StaticObjectView>().Count());
				Assert.NotEmpty(World.All<StaticDecorView>());
				// The menu's camera and HUD loader are gone once the race scene is up.
				Assert.Null(World.Find("MainCamera"));
				Assert.Null(World.Find("HudLoader"));
				Assert.True(Playing("ingame_music"));
				Assert.NotEqual(10f, World.Find<CameraView>().GetComponent<Camera>().orthographicSize);
			}
		}

		[Fact]
		public void DrivingMovesTheCarReportsItAndWrapsAtTheRoadEnd()
		{
			ToRaceAside("Ann");
			using (var peer = Bob(url, false))
			{
				Transform car = World.Find<PlayerView>().transform;
				Assert.True(car.position.x > 10);
				float y = car.position.y;
				// The third argument gives World.Until a longer limit for this drive.
				World.Until(() => car.position.y > y + 100, "the car driving forward", 60);
				// The camera stays ahead of the car by between 0 and 10 units.
				Assert.InRange(World.Find<CameraView>().transform.position.y - car.position.y, 0, 10);
				// The update must show both the edge lane (x > 10) and progress of at least 90, so
				// it was sent while driving.
				World.Until(() => Got(peer, "player:update", d => (float)d["position"]["x"] > 10 && (float)d["position"]["y"] > y + 90), "the position at the server");
				// At the road's end the car's world y drops below zero.
				World.Until(() => car.position.y < 0, "the level's jump at the road's end", 60);
				// The jump moves GAME_ENVIRONMENT down by 1000 rather than resetting the car: its
				// local y stays above 950.
				Assert.Equal(-1000f, World.Find("GAME_ENVIRONMENT").transform.position.y);
				Assert.True(car.localPosition.y > 950);
				// After the jump a road still lies more than 10 units ahead of the car.
				Assert.Contains(Roads(), r => r.transform.position.y > car.position.y + 10);
				// This count includes inactive copies, which bounds how many roads a full round
				// leaves behind.
				Assert.True(UnityEngine.Engine.Objects.Count(o => o.name == "Road_0") <= 64);
			}
		}

		[Fact]
		public void BoostSpendsWhileHeldAndRegeneratesWhenReleased()
		{
			ToRaceAside("Ann");
			CarController car = World.Find<CarController>();
			Image gauge = World.Find("BoostGauge").GetComponent<Image>();
			World.Run("key Space down");
			World.Step(60);
			// Sixty frames with Space held drain the gauge to between 0.6 and 0.8 of full.
			Assert.InRange(gauge.fillAmount, 0.6f, 0.8f);
			// MaxSpeed rises above 120 while boosting and returns to 100 afterwards.
			Assert.True(car.carConfig.MaxSpeed > 120);
			Assert.Equal("Pressed", World.Find("BoostButton").GetComponent<Animator>().LastTrigger);
			World.Run("key Space up");
			// After release the gauge must refill to exactly 1 and MaxSpeed must fall back. The
			// next assert shows it settles near 100, not below.
			World.Until(() => gauge.fillAmount == 1f && car.carConfig.MaxSpeed <= 100, "boost back to full");
			Assert.True(car.carConfig.MaxSpeed > 99);
		}

		[Fact]
		public void OtherPlayerAppearsMovesAndIsRemoved()
		{
			ToRaceAside("Ann");
			using (var bob = Bob(url, true))
			{
				World.Until(() => World.Find<OtherPlayerView>() != null, "Bob's car");
				GameObject other = World.Find<OtherPlayerView>().gameObject;
				Assert.Equal("Bob", other.GetComponentInChildren<TextMesh>().text);
				// One icon belongs to Ann's car and one to Bob's.
				Assert.Equal(2, World.All<PlayerIconView>().Count());
				long t = torverix.common.Timing.CurrentMilliseconds();
				bob.Send("player:update", "{\"x\":-4,\"y\":30,\"r\":0,\"t\":\"" + (t + 10000) + "\"}");
				// Waits for Bob's car to reach the update's x of −4 while moving on past its ready
				// y of 20.
				World.Until(() => other.transform.localPosition.x < -3.9f && other.transform.localPosition.y > 20, "Bob's car moving");
				// Its speed is that of the update alone: 10 units in the 10 s since it appeared.
				float y = other.transform.localPosition.y;
				World.Step(60);
				// Dividing the distance by 60 × DT gives units per second. Ten units over ten
				// seconds is 1, within 0.85–1.01.
				Assert.InRange((other.transform.localPosition.y - y) / (60 * World.DT), 0.85f, 1.01f);
				// Its minimap icon stands at the car's y within the race, as a share of the minimap's height.
				PlayerIconView icon = World.All<PlayerIconView>().First(i => !i.isLocalPlayer);
				float raceHeight = Get<torverix.game.models.IRaceModel>().RaceHeight;
				// One frame lets the icon take the car's latest position before it is compared.
				World.Step();
				// For example, y 1050 with RaceHeight 1000 on a 400-high minimap gives 50 / 1000 ×
				// 400 = 20.
				float expected = other.transform.localPosition.y % raceHeight / raceHeight * icon.transform.parent.GetComponent<RectTransform>().rect.height;
				Assert.InRange(icon.transform.localPosition.y, expected - 2, expected + 2);
				bob.Send("room:leave", "{}");
				// After Bob leaves the room his car must be removed within the short limit.
				World.Until(() => World.Find<OtherPlayerView>() == null, "Bob's car removed", 5);
			}
		}

		[Fact]
		public void BonusIsReportedRemovedAndShown()
		{
			ToRaceAside("Ann");
			using (var peer = Bob(url, false))
			{
				BonusView bonus = World.Find<BonusView>();
				int id = bonus.GetComponent<StaticObjectView>().ID;
				// Moving the bonus onto the car picks it up without any driving.
				bonus.transform.position = World.Find<PlayerView>().transform.position;
				// The label shows for a second, so it is looked at before the server's answer.
				World.Until(() => World.All<StaticObjectView>().All(v => v.ID != id), "the bonus taken");
				Assert.NotNull(World.Find("BonusUIPoint"));
				Assert.True(Playing("pick_bonus"));
				// The server must pass on a remove carrying exactly this bonus's id.
				World.Until(() => Got(peer, "race:object:remove", d => (int)d["id"] == id), "the bonus reported");
			}
		}

		[Fact]
		public void StartLineAfterTheFirstRoundIsReportedAndTheLapIsTimed()
		{
			ToRaceAside("Ann");
			using (var peer = Bob(url, false))
			{
				Transform car = World.Find<PlayerView>().transform;
				// The first round ends once the car's y passes 900.
				World.Until(() => car.position.y > 900, "the end of the first round", 60);
				// The lap time is displayed with a dot, so it is parsed with the invariant
				// culture. Before the line it exceeds 25.
				Assert.True(float.Parse(Text("LapTimeText"), System.Globalization.CultureInfo.InvariantCulture) > 25);
				World.Until(() => World.Find("BonusUIRound") != null, "the round's label", 60);
				Assert.True(Playing("round_done"));
				World.Step(10);
				// Ten frames after the line, the timer has restarted below 2.
				Assert.True(float.Parse(Text("LapTimeText"), System.Globalization.CultureInfo.InvariantCulture) < 2);
				World.Until(() => peer.Got("players:score:update") != null, "player:pass:line at the server", 60);
				// Passing the line is worth 50 points in the score update.
				Assert.Equal(50, (int)peer.Got("players:score:update").AsArray().First(p => (string)p["name"] == "Ann")["score"]);
			}
		}

		[Fact]
		public void ScoresAreShownSortedAndTheBestIsKeptOnDeath()
		{
			ToRaceAside("Ann");
			using (var bob = Bob(url, false))
			{
				// Bob's pass earns him 50, which puts him at the top of the table.
				bob.Send("player:pass:line", "{}");
				World.Until(() => Text("ScoresNames").StartsWith("Bob"), "Bob's score in the table");
				World.Find<BonusView>().transform.position = World.Find<PlayerView>().transform.position;
				// The bonus is worth 10 points to Ann.
				World.Until(() => Text("PlayerScore") == "10", "Ann's score");
				// The table sorts by score from highest down. Ann, as the local player, appears in
				// a smaller size with her name coloured.
				World.Until(() => Text("ScoresScores") == "50\n<size=30>10</size>", "the table sorted");
				Assert.Equal("Bob\n<size=30><color=#EC614EFF>Ann</color></size>", Text("ScoresNames"));
				Assert.Equal("1\n<size=30>2</size>", Text("ScoresPositions"));
				// The crash resets Ann's current score to 0, while TOP keeps her best of 10.
				Obstacle().transform.position = World.Find<PlayerView>().transform.position;
				World.Until(() => Text("TopScore") == "TOP : 10", "the best score kept");
				Assert.Equal("0", Text("PlayerScore"));
			}
		}

		[Fact]
		public void CrashExplodesTellsTheServerAndStartsANewCar()
		{
			World.Clear();
			// Bob is ready at y 20 before Ann's race starts, so his car exists from the start.
			using (var peer = Bob(url, true))
			{
				ToRaceAside("Ann");
				PlayerView car = World.Find<PlayerView>();
				// Bob's car a round ahead comes back into the new car's round.
				World.Until(() => World.Find<OtherPlayerView>() != null, "Bob's car");
				Transform bob = World.Find<OtherPlayerView>().transform;
				bob.localPosition += new Vector3(0, Get<torverix.game.models.IRaceModel>().RaceHeight, 0);
				Obstacle().transform.position = car.transform.position;
				World.Until(() => World.Find<CarExplosionView>() != null, "the explosion", 5);
				// Bob's car is back at his ready y of 20, so the full RaceHeight added above has
				// been taken off again. The last argument rounds to one decimal place.
				Assert.Equal(20f, bob.localPosition.y, 1);
				// The comparison with the old instance makes sure this is a new car, not the
				// crashed one.
				World.Until(() => World.Find<PlayerView>() != null && World.Find<PlayerView>() != car, "a new car", 5);
				// The new car starts near the beginning of the road.
				Assert.True(World.Find<PlayerView>().transform.localPosition.y < 5);
				Assert.True(Playing("crash_1"));
				Assert.Equal("0.0", Text("LapTimeText"));
				Assert.Equal(1, Get<ICrossModel>().GameOver);
				// Two adds are counted: the first car and the new one. player:dead is what Bob
				// receives after Ann's player:die.
				World.Until(() => peer.Got("player:dead") != null && Count(peer, "race:object:add") == 2, "player:die and the new car at the server");
				Assert.Equal("Ann", (string)peer.Got("player:dead")["name"]);
			}
		}

		[Fact]
		public void OtherPlayerDeathRemovesItsCarWithAnExplosion()
		{
			ToRaceAside("Ann");
			using (var bob = Bob(url, true))
			{
				World.Until(() => World.Find<OtherPlayerView>() != null, "Bob's car");
				// Bob's own player:die removes his car from Ann's game and leaves an explosion
				// behind.
				bob.Send("player:die", "{}");
				World.Until(() => World.Find<OtherPlayerView>() == null, "Bob's car removed", 5);
				Assert.NotNull(World.Find<CarExplosionView>());
			}
		}

		[Fact]
		public void GameFinishShowsTheWinnerLeavesAndStartsANewRace()
		{
			ToRaceAside("Ann");
			using (var bob = Bob(url, false))
			{
				PlayerView car = World.Find<PlayerView>();
				// Ann's id identifies the remove that Bob receives when she leaves the room.
				int ann = Get<ICrossModel>().ID;
				bob.Send("player:pass:line", "{}");
				// Two passes by Bob are enough here to bring up the finish panel naming him.
				bob.Send("player:pass:line", "{}");
				World.Until(() => World.Find("FinishPanel") != null, "the finish panel");
				Assert.Equal("Bob WINS!", Text("WinnerText"));
				// Every audio source is stopped at the finish.
				Assert.DoesNotContain(World.All<AudioSource>(), s => s.isPlaying);
				World.Until(() => Got(bob, "race:object:remove", d => (int)d["id"] == ann), "room:leave at the server");
				// The panel is still shown after Ann has left the room.
				Assert.NotNull(World.Find("FinishPanel"));
				// The next race counts as started once there is a new car and both the panel and
				// the loading view are gone. The limit is raised to 30.
				World.Until(() => World.Find<PlayerView>() != null && World.Find<PlayerView>() != car && World.Find("FinishPanel") == null
					&& World.Find<torverix.cross.views.LoadingView>() == null, "a new race", 30);
				// Ann's new car is announced to Bob by name.
				World.Until(() => Got(bob, "race:object:add", d => (string)d["name"] == "Ann"), "Ann ready again");
			}
		}

		[Fact]
		public void MenuKeyLeavesForTheMenuAndPlayWorksAgain()
		{
			ToRaceAside("Ann");
			// Held as a person's press lasts, until the menu is up: one MENU, the program goes on.
			World.Run("key Escape down");
			World.Until(World.InMenu, "the menu");
			World.Step(12);
			World.Run("key Escape up");
			// Escape in a race leads to the menu and does not request a quit.
			Assert.False(Engine.QuitRequested);
			Assert.Null(World.Find<PlayerView>());
			// The menu's own camera is back after the race scene is gone.
			Assert.NotNull(World.Find("MainCamera"));
			World.Step(30);
			World.Run("click PlayButton");
			World.Until(() => World.Find<PlayerView>() != null && World.Find<torverix.cross.views.LoadingView>() == null, "the race again");
		}

		[Fact]
		public void DriveFollowsMoveEvents()
		{
			ToRaceAside("Ann");
			using (var bob = Bob(url, true))
			{
				// Bob's ready car carries a Drive component in Ann's game.
				World.Until(() => World.Find<Drive>() != null, "Bob's car with Drive");
				Transform other = World.Find<Drive>().transform;
				// Two frames run before the move is sent.
				World.Step(2);
				bob.Send("move", "{\"x\":-4,\"y\":20,\"r\":0.3,\"t\":\"" + torverix.common.Timing.CurrentMilliseconds() + "\"}");
				World.Until(() => other.localPosition.x < -3.9f, "the car following the move");
				// The move's r appears as the rotation quaternion's z component, not as an angle.
				Assert.Equal(0.3f, other.rotation.z, 3);
				// A car driven by Drive has a MaxSpeed of 200.
				Assert.Equal(200f, other.GetComponent<CarController>().carConfig.MaxSpeed);
			}
		}
	}
}
