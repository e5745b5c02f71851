// Host's part (what Unity's player does): starts the first scene, runs the frame loop in real time and feeds it the console commands.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		const double FRAME_SECONDS = 1.0 / 60.0;
		// Unity's default maximum time step: a stalled frame does not move things further.
		const float MAX_DELTA = 1f / 3f;

		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastFrame;

		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : "splash";
			Scenes.RegisterAll();

			// Standard input is read on its own thread; the commands run between frames, in order.
			var lines = new BlockingCollection<string>();
			var reader = new Thread(() => {
				string line;
				while ((line = Console.In.ReadLine()) != null) lines.Add(line);
				lines.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();

			SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);
			lastFrame = clock.Elapsed.TotalSeconds;
			// The scene is built in the first frame and started in the second, before any command.
			Frame();
			Frame();

			while (!Engine.QuitRequested && !Commands.QuitRequested)
			{
				string line;
				// Each command gets a frame of its own, as a device's input comes between frames.
				if (lines.TryTake(out line)) Commands.Run(line);
				else if (lines.IsCompleted) break;
				Frame();
			}
			Console.Out.Flush();
			// The socket library keeps threads of its own: end the process with the loop.
			Environment.Exit(0);
			return 0;
		}

		/// <summary>
		/// Runs one frame with the real time elapsed since the previous one, sleeping first so
		/// that frames come about 60 times a second.
		/// </summary>
		public static void Frame()
		{
			double now = clock.Elapsed.TotalSeconds;
			if (now - lastFrame < FRAME_SECONDS)
			{
				Thread.Sleep(TimeSpan.FromSeconds(FRAME_SECONDS - (now - lastFrame)));
				now = clock.Elapsed.TotalSeconds;
			}
			float dt = (float)(now - lastFrame);
			lastFrame = now;
			Engine.Step(Math.Min(dt, MAX_DELTA));
		}

		/// <summary>
		/// Runs frames in real time for the given seconds (what `wait` does between commands).
		/// </summary>
		public static void RunFor(double seconds)
		{
			double end = clock.Elapsed.TotalSeconds + seconds;
			lastFrame = Math.Max(lastFrame, clock.Elapsed.TotalSeconds - FRAME_SECONDS);
			while (clock.Elapsed.TotalSeconds < end && !Engine.QuitRequested) Frame();
		}
	}
}
