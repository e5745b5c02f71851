using System;
using System.Collections.Generic;
using torverix.cross.models;
using torverix.game;
using torverix.menu.views;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	[Collection("game")]
	public class MenuTests : IDisposable
	{
		public void Dispose() { Ctx.Defaults(); }

		[Fact]
		public void OptionTogglesChangeTheModelWhichComesBackAtTheNextStart()
		{
			// The three asserts after the toggle clicks each expect the opposite of the value set
			// here, so one click per toggle must flip exactly one option.
			Ctx.Options(true, 0, false);
			World.ToMenu();
			World.Run("click OptionsButton");
			World.Step();
			World.Run("click SoundToggle");
			World.Run("click ControlModeToggle");
			World.Run("click ControlPositionToggle");
			IOptionsModel options = Ctx.Get<IOptionsModel>();
			Assert.False(options.Sound);
			Assert.Equal(1, options.ControlMode);
			Assert.True(options.InvertControls);
			// With sound off, every active AudioSource is expected to be muted, not only the
			// menu's own.
			Assert.All(World.All<AudioSource>(), s => Assert.True(s.mute));
			World.Run("key DownArrow down");
			World.Step();
			// Down Arrow moves the options selection from index 0 to 1; the index is private, so
			// it is read by name through Ctx.Private.
			Assert.Equal(1, Ctx.Private<int>(World.Find<OptionsView>(), "currentSelected"));

			// ToMenu clears the engine and loads the scene again, so the texts below prove that
			// the toggled options survive a fresh start.
			World.ToMenu();
			World.Run("click OptionsButton");
			string shown = World.Run("show");
			Assert.Contains("SoundToggleText: Sound: off", shown);
			Assert.Contains("ControlModeToggleText: Controls: buttons", shown);
			Assert.Contains("ControlPositionToggleText: Controls: inverted", shown);
		}

		[Fact]
		public void UnreachableNetworkDisablesPlayUntilItComesBack()
		{
			// This is set before the menu loads, so the menu's first reachability check already
			// sees no network.
			Application.reachability = NetworkReachability.NotReachable;
			World.ToMenu();
			Button play = World.Find("PlayButton").GetComponent<Button>();
			World.Until(() => World.Find("NoConnection") != null, "the warning");
			Assert.False(play.interactable);
			Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			// Until keeps stepping frames so that a later reachability check can see the network
			// back; it fails at the default 20 s timeout.
			World.Until(() => World.Find("NoConnection") == null && play.interactable, "the check 3 s later");

			// No frame is stepped between going offline and the asserts, so the warning and the
			// disabled button must come from the Play click itself.
			Application.reachability = NetworkReachability.NotReachable;
			World.Run("type NameField Cy");
			World.Run("click PlayButton");
			Assert.NotNull(World.Find("NoConnection"));
			Assert.False(play.interactable);
		}

		[Fact]
		public void HomeMenuMovesSelectionEditsQuitsAndDrivesCars()
		{
			World.ToMenu();
			// Held for 14 frames, less than the 0.35 s lock: one move, from Play to the name field.
			World.Run("key UpArrow down");
			World.Step(14);
			World.Run("key UpArrow up");
			// The single move is heard as the menu_change_item clip playing.
			Assert.Contains(World.All<AudioSource>(), s => s.isPlaying && s.clip.name == "menu_change_item");
			World.Run("key Space down");
			World.Step();
			Assert.Equal("NameField", EventSystem.current.currentSelectedGameObject.name);
			World.Run("key Escape down");
			World.Step();
			// Escape on the home menu, with no panel open, asks the engine to quit.
			Assert.True(Engine.QuitRequested);

			var cars = new HashSet<CarDecorationView>();
			// Decoration cars come and go, so distinct ones are gathered across frames until at
			// least three have been seen.
			World.Until(() => { cars.UnionWith(World.All<CarDecorationView>()); return cars.Count >= 3; }, "three cars");
			CarDecorationView car = World.Find<CarDecorationView>();
			Vector3 from = car.transform.position;
			World.Step(10);
			Assert.NotEqual(from, car.transform.position);
			// The mediator on the car shows that the car's view was registered with a context.
			Assert.NotNull(car.GetComponent<CarDecorationMediator>());
		}

		[Fact]
		public void LoginStoresTheNameAndLoadsTheGame()
		{
			World.ToMenu();
			World.Run("type NameField Zed");
			World.Run("click PlayButton");
			World.Until(() => World.Find<GameBootstrap>() != null, "the game");
			ICrossModel player = Ctx.Get<ICrossModel>();
			Assert.Equal("Zed", player.Name);
			Assert.True(player.ID > 0);
			Assert.Equal("Zed", PlayerPrefs.GetString("PLAYER_NAME_KEY"));
			World.ToMenu();
			// After a fresh start the name field is filled from the stored name.
			Assert.Equal("Zed", World.Find("NameField").GetComponent<InputField>().text);
		}

		[Fact]
		public void AboutPanelShowsOverTheMenuAndHides()
		{
			World.ToMenu();
			World.Run("click InfosButton");
			Assert.Contains("AboutText:", World.Run("show"));
			Assert.Equal("AboutOkButton", EventSystem.current.currentSelectedGameObject.name);
			World.Run("key Escape down");
			World.Step();
			// While the About panel is open, Escape does not quit.
			Assert.False(Engine.QuitRequested);
			// Escape is released before the panel closes, so the later key-down is a new press.
			World.Run("key Escape up");
			World.Run("click AboutOkButton");
			Assert.DoesNotContain("AboutText:", World.Run("show"));
			World.Step();
			World.Run("key Escape down");
			World.Step();
			// Once the panel is closed, the same Escape press quits, as it does on the plain home
			// menu.
			Assert.True(Engine.QuitRequested);
		}
	}
}
