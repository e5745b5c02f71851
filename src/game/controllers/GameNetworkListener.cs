/*
 * Turns server network events into game signals. It registers a handler per event after injection
 * and removes them all when the game finishes. Joining a room parses the road layout and initial
 * objects into a level-load request. Other handlers parse player positions, object additions and
 * removals, scores, deaths and the final ranking into models and dispatch the matching signals.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

using torverix.common;
using torverix.game.views;
using torverix.cross.models;
using torverix.game.models;
using torverix.game.config;
using torverix.cross.utils;
using System;

namespace torverix.game.controllers {
	
	public class GameNetworkListener : IGameNetworkListener {
		private Transform playerTf;
		
		[Inject]
		public ICrossModel crossModel {get;set;}

		[Inject]
		public INetwork network { get; set; }
		
		[Inject]
		public OtherPlayerUpdateSignal otherPlayerUpdateSignal { get; set; }

		[Inject]
		public AddNetworkObjectSignal addNetworkObjectSignal { get; set; }

		[Inject]
		public RemoveNetworkObjectSignal removeNetworkObjectSignal { get; set; }

		[Inject]
		public PlayerScoreUpdateSignal playerScoreUpdateSignal { get; set; }

		[Inject]
		public PlayerDeadSignal playerDeadSignal { get; set; }

		[Inject]
		public OtherPlayerScoreUpdateSignal otherPlayerScoreUpdateSignal { get; set; }

		[Inject]
		public GameFinishWithWinnerSignal gameFinishWithWinnerSignal { get; set; }

		[Inject]
		public GameFinishSignal gameFinishSignal { get; set; }

		[Inject]
		public LoadLevelSignal loadLevelSignal { get; set; }

		
		/// <summary>
		/// Runs once the injected network is set. Each Listen here has a matching
		/// RemoveAllListeners in UnbindAll, so add new events to both.
		/// </summary>
		[PostConstruct]
		public void Init() {
			Debug.Log("Init GameNetworkListener");
			network.Listen("room:join", JoinRoom);
			network.Listen("player:update", PlayerUpdate);
			network.Listen(GameNetworkEvents.PLAYER_SCORE_UPDATE, PlayerScoreUpdate);
			network.Listen(GameNetworkEvents.ALL_PLAYERS_SCORE_UPDATE, OtherPlayerScoreUpdate);
			network.Listen(GameNetworkEvents.PLAYER_DEAD, PlayerDead);
			network.Listen("race:object:add", AddObject);
			network.Listen("race:object:remove", RemoveObject);
			network.Listen("game:finish:winner", OnGameFinishWithWinner);
		}

		public void UnbindAll() {
			network.RemoveAllListeners("room:join");
			network.RemoveAllListeners("player:update");
			network.RemoveAllListeners(GameNetworkEvents.PLAYER_SCORE_UPDATE);
			network.RemoveAllListeners(GameNetworkEvents.ALL_PLAYERS_SCORE_UPDATE);
			network.RemoveAllListeners(GameNetworkEvents.PLAYER_DEAD);
			network.RemoveAllListeners("race:object:add");
			network.RemoveAllListeners("race:object:remove");
			network.RemoveAllListeners("game:finish:winner");
		}

		/// <summary>
		/// Builds the Road from room.map.roadItems and the object models from room.objects, then
		/// dispatches the first-stage level load.
		/// </summary>
		private void JoinRoom(NetworkEvent e) {
			JSONObject mapData = e.Data.GetField("room").GetField("map");
			crossModel.RoomName = NetworkEvent.GetString("name", e.Data.GetField("room"));
			// The 100 is only the list's starting capacity, and more items still fit.
			List<RoadItem> roadItems = new List<RoadItem>(100);
			JSONObject room = mapData.GetField("roadItems");

			// Road items are parsed outside the try, so a malformed map throws out of the handler
			// instead of being logged.
			foreach(JSONObject roadItem in room.list) {
				int position = 0;
				int type = 0;
				roadItem.GetField(ref position, "position");
				roadItem.GetField(ref type, "type");
				roadItems.Add(new RoadItem(position, type));
			}
			
			try {
				List<GameObjectModel> roadObjects = new List<GameObjectModel>();
				foreach(JSONObject r in e.Data.GetField("room").GetField("objects").list) {
					GameElementType el = GameElementType.GetByName(NetworkEvent.GetString("type", r));
					string res = NetworkEvent.GetString("res", r);
					NetworkObjectModel networkObject = GetNetworkObjectModel(r);
					roadObjects.Add(new GameObjectModel(networkObject, el, res, true));
				}
				Road road = new Road();
				road.RoadItems = roadItems.ToArray();
				loadLevelSignal.Dispatch(GameLevels.LevelName.FIRST_STAGE, road, roadObjects.ToArray());

			} catch (Exception error) {
				Debug.Log(error);
			}
		}

		private void PlayerUpdate(NetworkEvent e) {
			// "t" arrives as a string timestamp, matching how SendPlayerUpdateCommand sends it.
			long t = NetworkEvent.GetStringAsLong("t", e.Data);
			NetworkObjectModel networkObject = GetNetworkObjectModel(e.Data);
			otherPlayerUpdateSignal.Dispatch(networkObject, t);
		}

		private void AddObject(NetworkEvent e) {
			try {
				GameElementType el = GameElementType.GetByName(NetworkEvent.GetString("type", e.Data));
				string res = NetworkEvent.GetString("res", e.Data);
				addNetworkObjectSignal.Dispatch (GetNetworkObjectModel(e.Data), el, res);
			} catch (Exception err) {
				Debug.Log(err);
			}
		}

		private void RemoveObject(NetworkEvent e) {
			int id  = NetworkEvent.GetInt("id", e.Data);
			// Removals from this event always target objects, never players.
			removeNetworkObjectSignal.Dispatch(id, GameElementType.OBJECT);
		}

		private void PlayerScoreUpdate(NetworkEvent e) {
			playerScoreUpdateSignal.Dispatch(GetPlayerObject(e.Data));
		}

		/// <summary>
		/// Parses an array of player scores. If an entry fails, it logs the error and still
		/// dispatches the players parsed up to that point.
		/// </summary>
		private void OtherPlayerScoreUpdate(NetworkEvent e) {
			List<NetworkPlayerModel> players = new List<NetworkPlayerModel>();
			try {
				foreach(JSONObject player in e.Data.list) {
					players.Add(GetPlayerObject(player));
				}
			} catch (Exception err) {
				Debug.Log(err);
			}
			otherPlayerScoreUpdateSignal.Dispatch(players);
		}

		private void PlayerDead(NetworkEvent e) {
			try {
				playerDeadSignal.Dispatch(GetPlayerObject(e.Data));
			} catch (Exception err) {
				Debug.Log(err);
			}
		}

		/// <summary>
		/// Dispatches the ranked player list (possibly partial on error), then the finish signal,
		/// then unbinds every handler so later events are ignored.
		/// </summary>
		private void OnGameFinishWithWinner(NetworkEvent e) {
			List<NetworkPlayerModel> players = new List<NetworkPlayerModel>();
			try {
				foreach(JSONObject player in e.Data.list) {
					players.Add(GetPlayerObject(player));
				}
			} catch (Exception err) {
				Debug.Log(err);
			}
			gameFinishWithWinnerSignal.Dispatch(players);
			gameFinishSignal.Dispatch();
			UnbindAll();
		}

		/// <summary>
		/// Reads id, rotation and name from the top level and x/y from the nested "position"
		/// object. Z is fixed at 0.
		/// </summary>
		private NetworkObjectModel GetNetworkObjectModel(JSONObject e) {
			int id = NetworkEvent.GetInt("id", e);
			float x = NetworkEvent.GetFloat("x", e.GetField("position"));
			float y = NetworkEvent.GetFloat("y", e.GetField("position"));
			float r = NetworkEvent.GetFloat("rotation", e);
			string name = NetworkEvent.GetString("name", e);
			return new NetworkObjectModel(name, id, new Vector3(x, y, 0), r);
		}

		private NetworkPlayerModel GetPlayerObject(JSONObject e) {
			int id = NetworkEvent.GetInt("id", e);
			string name = NetworkEvent.GetString("name", e);
			int score = NetworkEvent.GetInt("score", e);
			return new NetworkPlayerModel(id, name, score);
		}

	}
}
