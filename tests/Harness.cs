// Test helpers: the server stand-in for the run, and the engine driven frame by frame through the host's registration.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the server stand-in on a free local port for the whole run and points the client at it.
	/// </summary>
	public sealed class ServerFixture : IDisposable
	{
		public readonly string Url;
		readonly Process server;

		public ServerFixture()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Url = "http://localhost:" + port;
			var info = new ProcessStartInfo("node", "server.js") { WorkingDirectory = Path.Combine(Root, "stubs", "server"), RedirectStandardOutput = true, RedirectStandardError = true };
			info.Environment["PORT"] = port.ToString();
			server = Process.Start(info);
			server.OutputDataReceived += (s, e) => { };
			server.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine("server: " + e.Data); };
			server.BeginOutputReadLine();
			server.BeginErrorReadLine();
			Environment.SetEnvironmentVariable("RACE_SERVER_URL", Url);
			Environment.SetEnvironmentVariable("RACE_PREFS_FILE", Path.Combine(Path.GetTempPath(), "race-tests-" + port + ".json"));
			Scenes.RegisterAll();
			// The device is online whatever network this machine has; a test may take it offline.
			Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			for (int i = 0; i < 100; i++)
			{
				try { using (new TcpClient("localhost", port)) return; }
				catch (SocketException) { Thread.Sleep(100); }
			}
			throw new Exception("the server stand-in did not start");
		}

		public static string Root
		{
			get
			{
				string dir = AppContext.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
				return dir;
			}
		}

		public void Dispose()
		{
			World.Clear();
			server.Kill();
			File.Delete(Environment.GetEnvironmentVariable("RACE_PREFS_FILE"));
		}
	}

	[CollectionDefinition("game")]
	public class GameCollection : ICollectionFixture<ServerFixture> { }

	/// <summary>
	/// The engine, one per process: emptied before each test, then stepped frame by frame.
	/// </summary>
	public static class World
	{
		public const float DT = 1f / 60f;

		/// <summary>
		/// Empties the scene and the project's static state, then loads the scene as the host does.
		/// </summary>
		public static void Start(string scene)
		{
			Clear();
			SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);
			Step(2);
		}

		public static void Clear()
		{
			Engine.Reset();
			Commands.QuitRequested = false;
			torverix.common.Constants.CURRENTLY_IN_LOADING.Clear();
			foreach (var t in new[] { typeof(torverix.game.controllers.CreatePlayerCommand).Assembly.GetType("torverix.game.controllers.LoadLevelCommand") })
				t.GetField("isLoadingALevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Engine.Step(DT);
		}

		/// <summary>
		/// Steps frames (letting the socket threads run between them) until the condition holds;
		/// fails after the timeout.
		/// </summary>
		public static void Until(Func<bool> condition, string what, double seconds = 20)
		{
			var clock = Stopwatch.StartNew();
			while (!condition())
			{
				if (clock.Elapsed.TotalSeconds > seconds) throw new Xunit.Sdk.XunitException("timed out waiting for " + what);
				Engine.Step(DT);
				Thread.Sleep(2);
			}
		}

		/// <summary>
		/// Runs a host console command (key, axis, click, press, release, type, show).
		/// </summary>
		public static string Run(string command)
		{
			var output = new StringWriter();
			Commands.Out = output;
			Commands.Run(command);
			Commands.Out = Console.Out;
			return output.ToString();
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static T Find<T>() where T : Component
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		public static IEnumerable<T> All<T>() where T : Component
		{
			return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
		}

		/// <summary>
		/// From a fresh start to the menu, ready for input.
		/// </summary>
		public static void ToMenu()
		{
			Start("cross");
			Until(InMenu, "the menu");
		}

		/// <summary>
		/// The menu context has started and the loading view is gone.
		/// </summary>
		public static bool InMenu()
		{
			return Find<torverix.menu.views.HomeMediator>() != null && Find<torverix.cross.views.LoadingView>() == null && torverix.common.Constants.CURRENTLY_IN_LOADING.Count == 0;
		}

		/// <summary>
		/// From a fresh start, logs in as the given name and waits until the race runs.
		/// </summary>
		public static void ToRace(string name)
		{
			ToMenu();
			Step(30);
			Run("type NameField " + name);
			Run("click PlayButton");
			Until(() => Find<torverix.game.views.PlayerView>() != null && Find<torverix.cross.views.LoadingView>() == null, "the race");
		}
	}

	/// <summary>
	/// A second player: a plain socket.io client of the server stand-in, recording what it receives.
	/// </summary>
	public sealed class Peer : IDisposable
	{
		readonly SocketIOClient.SocketIO client;
		public readonly List<(string name, JsonNode data)> Received = new List<(string, JsonNode)>();

		public Peer(string url)
		{
			client = new SocketIOClient.SocketIO(new Uri(url));
			client.OnAny(async (name, ctx) => {
				JsonNode frame = JsonNode.Parse(ctx.RawText);
				lock (Received) Received.Add((name, frame.AsArray().Count > 1 ? frame[1] : null));
			});
			client.ConnectAsync().Wait(10000);
		}

		public void Send(string name, string json)
		{
			client.EmitAsync(name, new object[] { JsonNode.Parse(json) }).Wait(5000);
		}

		/// <summary>
		/// The data of the first event of that name received so far, or null.
		/// </summary>
		public JsonNode Got(string name)
		{
			lock (Received) return Received.Where(r => r.name == name).Select(r => r.data).FirstOrDefault();
		}

		public void Dispose()
		{
			client.DisconnectAsync().Wait(2000);
			client.Dispose();
		}
	}
}
