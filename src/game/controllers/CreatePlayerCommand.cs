/*
 * Spawns the local player's car at the first object tagged SpawnPoint, gives it a fresh car
 * config, adds its touch-bar icon and binds its views for later commands. The config object is
 * shared, so boost commands editing playerModel.CarConfig change the running car. The bindings
 * registered here are looked up by PlayerPassTheStartLineCommand and removed by
 * DestroyPlayerCommand.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.game.views;
using torverix.game.models;
using strange.extensions.context.api;
using torverix.game.config;
using torverix.cross.config;
using torverix.common;
using torverix.cross.models;

namespace torverix.game.controllers {

	class CreatePlayerCommand : Command {

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView {get;set;}

		[Inject]
		public ICrossModel crossModel {get;set;}

		[Inject]
		public IPlayerModel playerModel {get;set;}

		[Inject]
		public IRaceModel raceModel {get;set;}
		
		[Inject(GameElements.GAME_ENVIRONMENT)]
		public GameObject environment {get;set;}

		[Inject(GameElements.GAME_UI)]
		public GameObject gameUI {get;set;}
		
		public override void Execute () {

			Transform parent = environment.GetComponent<Transform>();

			GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
			if(spawnPoints.Length <= 0) {
				throw new UnityException("There is no spawn point in the level, please add one");
			}
			// With several spawn points, only the first one returned by the search is used.
			Transform initialSpawn = spawnPoints[0].GetComponent<Transform>();

			float posX = initialSpawn.position.x;
			float posY = initialSpawn.position.y;

			GameObject go = GameObject.Instantiate (Resources.Load ("player/Player", typeof(GameObject))) as GameObject;
			
			Transform tf = go.GetComponent<Transform> ();
			tf.localScale = Vector3.one;
			// Z is forced to 0 whatever the spawn point's depth is. The object has no parent yet,
			// so this local position is a world position, and Unity's parent setter below keeps
			// it.
			tf.localPosition = new Vector3 (posX, posY, 0);
			tf.rotation = initialSpawn.rotation;
			tf.parent = parent;
			
			/* Set config car */
			CarController player = go.GetComponent<CarController>();
			// playerModel and the CarController hold this same instance, so later MaxSpeed changes
			// reach the car.
			CarConfigModel carConfig = new CarConfigModel();
			playerModel.CarConfig = carConfig;
			player.carConfig = playerModel.CarConfig;
			// Each spawn starts with a full boost gauge (100) and base max speed (100), the caps
			// that RegenerateBoostCommand clamps against.
			playerModel.Boost = 100f;
			playerModel.CarConfig.MaxSpeed = 100f;

			/* create player icon touch bar*/
			CreatePlayerIcon(tf);
			
			/* Mapping des références pour les contrôleurs concernant le joueur */
			injectionBinder.Bind<PlayerView>().ToValue(go.GetComponent<PlayerView>()).ToName(GameElements.PLAYER);
			injectionBinder.Bind<CarController>().ToValue(go.GetComponent<CarController>()).ToName(GameElements.PLAYER_CAR_CONTROLLER);
		}
		
		/// <summary>
		/// Adds this player's marker to the game UI's icon bar, tracking the car transform scaled
		/// against the race height, so the race must already be built.
		/// </summary>
		private void CreatePlayerIcon(Transform tf) {
			GameObject iconGo = GameObject.Instantiate (Resources.Load ("ui/PlayerIcon", typeof(GameObject))) as GameObject;
			PlayerIconView iconView = gameUI.GetComponent<GameUIView> ().AddPlayerIcon (iconGo);
			iconView.isLocalPlayer = true;
			iconView.SetTransform(tf);
			iconView.SetRaceHeight(raceModel.RaceHeight);
			iconView.SetColor (Color.red);
			// The local player's icon always takes ID 0.
			iconView.ID = 0;
		}
		
	}

}
