// Host's part (what Unity does from prefab and asset files): the prefabs the code loads by path, and a blank AudioClip for each sound path.
using UnityEngine;
using UnityEngine.UI;
using SocketIO;
using torverix.common;
using torverix.game.views;
using torverix.menu.views;

namespace Host
{
	public static class Prefabs
	{
		static readonly string[] SOUNDS = {
			"menu_change_item", "ambient", "UI_click", "cars_passing", "cars_passing2", "cars_passing3",
			"ingame_music", "acceleration_up_down", "crash_1", "pick_bonus", "round_done"
		};

		static readonly string[] DECORATION_COLORS = { "Blue", "Yellow", "Red", "White", "Beige", "Green" };

		static readonly string[] DECORS = { "House", "HouseGreen", "HouseRed", "Tree", "Cow0", "Cow3" };

		public static void RegisterAll()
		{
			// Missing art: each sound is a blank clip.
			foreach (string sound in SOUNDS)
			{
				Engine.RegisterResource("sounds/" + sound, AudioClip.Create(sound, 44100, 1, 44100, false));
			}

			Engine.RegisterPrefab("network/SocketNetwork", go => {
				go.tag = "Network";
				go.AddComponent<SocketIOComponent>();
			});

			Engine.RegisterPrefab("player/Player", Player);
			Engine.RegisterPrefab("player/Car", OtherCar);
			Engine.RegisterPrefab("player/CarExplosion", Explosion);
			foreach (string color in DECORATION_COLORS)
			{
				Engine.RegisterPrefab("player/DecorationCar" + color, DecorationCar);
			}
			Engine.RegisterPrefab("ui/PlayerIcon", go => {
				go.AddComponent<RectTransform>().sizeDelta = new Vector2(20, 20);
				go.AddComponent<Image>();
			});

			Engine.RegisterPrefab("map/Race", go => go.AddComponent<RaceView>());
			// Road items are 10 units high, the server's spacing of the objects along the road.
			Engine.RegisterPrefab("map/Road_0", go => Scenes.Trigger(go, 8, 10));
			foreach (string decor in DECORS)
			{
				Engine.RegisterPrefab("map/" + decor, go => go.AddComponent<StaticDecorView>());
			}
			Engine.RegisterPrefab("map/Bonus", go => {
				Scenes.Trigger(go, 2, 2);
				go.AddComponent<BonusView>();
			});
			Engine.RegisterPrefab("map/Obstacle", go => {
				go.layer = LayerMask.NameToLayer("Obstacle");
				go.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
			});

			// Pooled by the game scene's ObjectPool.
			Engine.RegisterPrefab("ui/BonusUIPoint", go => {
				go.AddComponent<RectTransform>().sizeDelta = new Vector2(4, 2);
				go.AddComponent<Text>().text = "+10";
				go.AddComponent<BonusUIPointView>();
			});
			Engine.RegisterPrefab("ui/BonusUIRound", go => {
				go.AddComponent<RectTransform>().sizeDelta = new Vector2(6, 2);
				go.AddComponent<Text>().text = "+50";
				go.AddComponent<BonusUIRoundView>();
			});
		}

		// The local car: tag and layer Player, a solid box for the obstacles.
		static void Player(GameObject go)
		{
			go.tag = CommonTags.PLAYER;
			go.layer = LayerMask.NameToLayer("Player");
			go.AddComponent<BoxCollider2D>().size = new Vector2(2, 4);
			PlayerView view = go.AddComponent<PlayerView>();
			view.spriteRenderer = go.AddComponent<SpriteRenderer>();
		}

		// Another player's car (the code adds its views); Drive lets `move` events drive it.
		static void OtherCar(GameObject go)
		{
			go.AddComponent<CarController>();
			go.AddComponent<Drive>();
			Scenes.Obj("CarName", go, 0, 3).AddComponent<TextMesh>();
		}

		static void Explosion(GameObject go)
		{
			go.AddComponent<CarExplosionView>();
			for (int i = 0; i < 4; i++)
			{
				Scenes.Obj("Blast" + i, go, i % 2 - 0.5f, i / 2 - 0.5f).AddComponent<Animator>();
			}
		}

		static void DecorationCar(GameObject go)
		{
			go.AddComponent<CarController>();
			go.AddComponent<CarDecorationView>();
		}
	}
}
