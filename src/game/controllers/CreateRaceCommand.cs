/*
 * Builds the race: spawns the race prefab, measures the race height, then runs two coroutines that
 * add the server's road objects and scatter random decor. The command is retained until both
 * coroutines have called End. Only the second call releases it and signals that the race is ready.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.command.impl;
using torverix.game.context;
using torverix.game.models;
using torverix.game.views;
using torverix.game.config;
using torverix.cross.utils;
using strange.extensions.context.api;
using System.Collections.Generic;
using torverix.cross.config;
using torverix.common;

namespace torverix.game.controllers {
	public class CreateRaceCommand : Command {
		/// <summary>
		/// Counts End calls. It is false until the first coroutine finishes and true for the
		/// second.
		/// </summary>
		private bool first;

		[Inject]
		public IRoutineRunner routineRunner {get; set;}

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView {get;set;}

		[Inject(GameElements.GAME_CAMERA)]
		public Camera gameCamera {get;set;}

		[Inject(GameElements.GAME_ENVIRONMENT)]
		public GameObject environment {get;set;}

		[Inject]
		public IRaceModel raceModel {get;set;}

		[Inject]
		public Road road { get; set; }

		[Inject]
		public GameObjectModel[] roadObjects { get; set; }
		
		[Inject]
		public AddNetworkObjectSignal addNetworkObjectSignal { get; set; }

		[Inject]
		public RaceIsReadySignal raceIsReadySignal { get; set; }

		public override void Execute () {

			GameObject go = GameObject.Instantiate (Resources.Load ("map/Race", typeof(GameObject))) as GameObject;
			Transform tf = go.GetComponent<Transform> ();
			tf.localScale = Vector3.one;
			tf.localPosition = Vector3.zero;
			tf.rotation = Quaternion.identity;
			tf.parent = environment.GetComponent<Transform>();
			RaceView rv = go.GetComponent<RaceView>();
			rv.SetRoad(road);
			
			/* Calcul de la hauteur de la course */
			/* On fait un nouvel objet pour notre bidouille de calcul */
			GameObject tempObj = GameObject.Instantiate (Resources.Load ("map/Road_0", typeof(GameObject))) as GameObject;
			BoxCollider2D boxCollider = tempObj.GetComponent<BoxCollider2D>();
			Vector2 sizeRoadItem = new Vector2(boxCollider.bounds.size.x, boxCollider.bounds.size.y);
			// Race height is one road item's height times the number of items. For example, items
			// 10 high and 50 items give 500.
			float raceHeight = boxCollider.bounds.size.y * road.RoadItems.Length;
			raceModel.RaceHeight = raceHeight;
			GameObject.Destroy(tempObj);

			/* Mapping des références pour les contrôleurs concernant la course */
			injectionBinder.Bind<RaceView>().ToValue(rv).ToName(GameElements.RACE);
			routineRunner.StartCoroutine(AddObjects());
			// Keeps the command alive after Execute returns so the coroutines can finish and call
			// Release through End.
			Retain();
			routineRunner.StartCoroutine (AddDecorObjects (sizeRoadItem));
		}

		public void AddCar (string type) {
			GameObject go = GameObject.Instantiate (Resources.Load ("player/"+type, typeof(GameObject))) as GameObject;
			Transform tf = go.GetComponent<Transform> ();
			tf.parent = environment.GetComponent<Transform>();
		}

		/// <summary>
		/// Dispatches one add signal per server road object, waiting a frame between each, then
		/// reports completion.
		/// </summary>
		private IEnumerator AddObjects() {
			foreach(GameObjectModel gom in roadObjects) {
				addNetworkObjectSignal.Dispatch(gom.networkObject, gom.type, gom.resource);
				yield return new WaitForEndOfFrame();
			}
			End();
		}

		/// <summary>
		/// Scatters random decor beside the road. Each piece gets a random height in the race and a
		/// random side, starting at the road edge shifted by the road item at that height and
		/// running out toward plus or minus 27.
		/// </summary>
		private IEnumerator AddDecorObjects(Vector2 sizeRoadItem, float initialCenter = 0) {
			float camX = 27;
			// The count scales with race height. A height of 500 gives quantity 500, and the loop
			// runs while i is below 312.5, so it places 313 pieces.
			int quantity = (int)raceModel.RaceHeight;
			float startX = initialCenter + sizeRoadItem.x / 2;
			float startXNeg = initialCenter - sizeRoadItem.x / 2;
			// Tree appears three times, so about three picks in eight are trees.
			string[] types = new string[] {"House", "HouseGreen", "HouseRed", "Tree", "Tree", "Tree", "Cow0", "Cow3"};
			
			int i = 0;
			while(i < quantity / 1.6f) {

				float y = Random.Range(0, raceModel.RaceHeight);

				// Maps y to the road item beneath it so decor follows the road's sideways offset; y
				// can equal the race height, which is the first item again.
				int posYItem = (int)(y / sizeRoadItem.y) % road.RoadItems.Length;
				RoadItem roadItemAtYPosition = road.RoadItems[posYItem];

				float[] x = { Random.Range(startX + roadItemAtYPosition.GetPosition() * GameConstants.POINTS_PER_PIXEL_ROAD_ITEM, camX), Random.Range(startXNeg + roadItemAtYPosition.GetPosition() * GameConstants.POINTS_PER_PIXEL_ROAD_ITEM, -camX) };
				string type = types[Random.Range(0, types.Length)];

				GameObject decor = GameObject.Instantiate(
					Resources.Load ("map/" + type, typeof(GameObject))
					) as GameObject;

				Transform dtf = decor.GetComponent<Transform>();
				dtf.parent = environment.GetComponent<Transform>();
				dtf.position = Vector3.zero;
				// Random.Range with int bounds excludes the maximum, so this picks index 0 (right
				// side) or 1 (left side).
				dtf.localPosition = new Vector3(x[Random.Range(0, 2)],  y);
				if(type.Contains("Cow")) {
					dtf.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
				}

				// Yields a frame after every tenth piece (i = 0, 10, 20, …) to spread the spawning
				// over frames.
				if(i % 10 == 0) {
					yield return new WaitForEndOfFrame();
				}
				i++;
			}
			End();
		}

		/// <summary>
		/// The first call only sets the flag. The second releases the retained command and
		/// dispatches raceIsReadySignal.
		/// </summary>
		private void End() {
			if(first) {
				Release();
				raceIsReadySignal.Dispatch();
			}
			first = true;
		}
	}
}
