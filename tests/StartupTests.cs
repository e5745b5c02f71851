/*
 * Tests the services the cross scene starts with: the way from splash to menu, the loading view,
 * input mapping, sound, the server clock and the in-engine test scene. Each test starts a scene
 * through World, resolves signals and models through Ctx from the CrossBootstrap context,
 * dispatches them and steps frames until the effect shows. Ctx also writes the stored options that
 * a scene reads when it starts, and Dispose restores them after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using strange.extensions.context.impl;
using torverix.common;
using torverix.cross;
using torverix.cross.config;
using torverix.cross.controllers;
using torverix.cross.models;
using torverix.cross.views;
using torverix.menu.views;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	[Collection("game")]
	public class StartupTests : IDisposable
	{
		public void Dispose() { Ctx.Defaults(); }

		[Fact]
		public void SplashLeadsToTheMenuWithItsMusic()
		{
			// With sound off, the menu's ambient loop still plays, but muted.
			Ctx.Options(false, 0, false);
			World.Start("splash");
			World.Until(World.InMenu, "the menu");
			Assert.Contains(World.All<AudioSource>(), s => s.isPlaying && s.loop && s.mute && s.clip.name == "ambient");
			Assert.False(Ctx.Get<IOptionsModel>().Sound);
			bool answered = false;
			// A server:time round trip shows that the network is connected once the menu is up.
			Ctx.Get<INetwork>().Listen("server:time", e => answered = true);
			Ctx.Get<INetwork>().Send("server:time", new JSONObject());
			World.Until(() => answered, "the server's answer");
		}

		[Fact]
		public void LoadingViewShowsProgressAndGoesAway()
		{
			World.Start("cross");
			Ctx.Get<LoadSceneSignal>().Dispatch("menu");
			World.Until(World.InMenu, "the menu");
			// Loading the menu yields exactly one HomeView.
			Assert.Single(World.All<HomeView>());
			Ctx.Get<SetLoadingViewSignal>().Dispatch();
			World.Until(() => World.Find<LoadingView>() != null, "the loading view");
			// One frame passes after the view appears, before it is updated.
			World.Step();
			Ctx.Get<UpdateLoadingViewSignal>().Dispatch("Joining", 0.5f);
			Assert.Equal("Joining", World.Find("LoadingStatus").GetComponent<Text>().text);
			Assert.Equal(0.5f, World.Find("LoadingProgress").GetComponent<Image>().fillAmount);
			Ctx.Get<RemoveLoadingViewSignal>().Dispatch();
			World.Step();
			Assert.Null(World.Find<LoadingView>());
		}

		[Fact]
		public void KeysButtonsAndAxesBecomeInputSignals()
		{
			World.Start("cross");
			var axes = new List<(int, float)>();
			var buttons = new List<(int, bool)>();
			Ctx.Get<InputAxisSignal>().AddListener((k, v) => axes.Add((k, v)));
			Ctx.Get<InputButtonSignal>().AddListener((k, v) => buttons.Add((k, v)));
			World.Run("key LeftArrow down");
			World.Step();
			World.Run("key LeftArrow up");
			// A left key press gives LEFT −1. An axis value of 0.03 gives no signal, while 0.5
			// gives RIGHT 0.5. Releasing a key or setting the axis back to 0 adds nothing.
			World.Run("axis Horizontal 0.03");
			World.Step();
			World.Run("axis Horizontal 0.5");
			World.Run("key Space down");
			World.Step();
			World.Run("key Space up");
			World.Run("axis Horizontal 0");
			World.Step();
			Assert.Equal(new[] { (InputEvents.LEFT, -1f), (InputEvents.RIGHT, 0.5f) }, axes);
			Assert.Equal(new[] { (InputEvents.JUMP, true), (InputEvents.JUMP, false) }, buttons);

			// The other devices, when bound: keyboard arrows give 1, the TV remote's click is JUMP.
			Ctx.Binder().Bind<IInput>().To<KeyboardInput>().ToName("keyboard");
			Ctx.Binder().Bind<IInput>().To<AppleTVInput>().ToName("tv");
			// Resolving the named bindings creates the devices, so they start reading input.
			Ctx.Binder().GetInstance<IInput>("keyboard");
			Ctx.Binder().GetInstance<IInput>("tv");
			World.Run("key LeftArrow down");
			Input.SetButton("ClickRemote", true);
			World.Step();
			Assert.Contains((InputEvents.LEFT, 1f), axes);
			// Two JUMP presses are recorded: the earlier Space press and the remote's click.
			Assert.Equal(2, buttons.FindAll(b => b == (InputEvents.JUMP, true)).Count);
		}

		[Fact]
		public void SoundSignalsPlayStopAndMute()
		{
			World.ToMenu();
			// The crash sound plays without looping.
			Ctx.Get<PlaySoundSignal>().Dispatch(CrossSounds.CRASH_1, false);
			Assert.Contains(World.All<AudioSource>(), s => s.isPlaying && !s.loop && s.clip == CrossSounds.CRASH_1);
			Ctx.Get<StopSoundSignal>().Dispatch(CrossSounds.MENU_MUSIC);
			Assert.DoesNotContain(World.All<AudioSource>(), s => s.isPlaying && s.clip == CrossSounds.MENU_MUSIC);
			Assert.Contains(World.All<AudioSource>(), s => s.isPlaying && s.clip == CrossSounds.CRASH_1);
			// Muting also covers sounds started afterwards.
			Ctx.Get<MuteSoundSignal>().Dispatch(true);
			Ctx.Get<PlaySoundSignal>().Dispatch(CrossSounds.PICK_BONUS, false);
			Assert.All(World.All<AudioSource>(), s => Assert.True(s.mute));
			Ctx.Get<StopAllSoundSignal>().Dispatch();
			Assert.DoesNotContain(World.All<AudioSource>(), s => s.isPlaying);
		}

		[Fact]
		public void ServerClockGetsIntoTiming()
		{
			World.Start("cross");
			// Setting the server time to 0 means only the sync can bring Timing within 5 s of the
			// system clock.
			Timing.SetServerTime(0);
			bool done = false;
			Ctx.Get<SyncWithServerTerminatedSignal>().AddListener(() => done = true);
			Ctx.Get<SyncWithServerTimeSignal>().Dispatch();
			World.Until(() => done, "the end of the sync");
			Assert.InRange(Timing.CurrentMilliseconds() - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -5000, 5000);
		}

		[Fact]
		public void TestSceneRunsTheInEngineChecks()
		{
			// Both output streams are captured while the test scene starts, and restored even if
			// starting throws.
			TextWriter output = Console.Out, errors = Console.Error;
			var log = new StringWriter();
			Console.SetOut(log);
			Console.SetError(log);
			try { World.Start("test"); }
			finally { Console.SetOut(output); Console.SetError(errors); }
			Assert.Contains("Starting tests...", log.ToString());
			Assert.DoesNotContain("Exception", log.ToString());
		}
	}

	/// <summary>
	/// The cross context's bindings, the stored options, and private state read as a test reads the screen.
	/// </summary>
	static class Ctx
	{
		public static strange.extensions.injector.api.ICrossContextInjectionBinder Binder()
		{
			// Needs a loaded scene with CrossBootstrap, since the binder is taken from its
			// context.
			return ((MVCSContext)World.Find<CrossBootstrap>().context).injectionBinder;
		}

		public static T Get<T>() { return Binder().GetInstance<T>(); }

		public static void Options(bool sound, int mode, bool invert)
		{
			// These keys are read when options load, so tests call this before starting a scene.
			PlayerPrefs.SetInt(SaveOptionsCommand.SOUND_KEY, sound ? 1 : 0);
			PlayerPrefs.SetInt(SaveOptionsCommand.CONTROL_MODE_KEY, mode);
			PlayerPrefs.SetInt(SaveOptionsCommand.INVERT_CONTROLS_KEY, invert ? 1 : 0);
		}

		public static void Defaults()
		{
			Options(true, 0, false);
			// Network reachability is also reset, along with the options.
			Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		public static T Private<T>(object o, string field)
		{
			// Reads a non-public instance field by its name. If no such field exists, GetField
			// returns null and the call throws.
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}
	}
}
