/*
 * Spawns the scene object for a networked element: it loads the prefab named by resource, parents
 * it under the game environment, attaches a view chosen by element type, places it in the local
 * race round, and seeds its network position and rotation. Players get a DynamicObjectView plus an
 * OtherPlayerView with a name and a UI icon; objects, bonuses and any other type get a
 * StaticObjectView. Any exception inside Execute is logged with Debug.Log and not rethrown.
 */
using torverix.common;
using torverix.cross.controllers;
using torverix.cross.models;
using torverix.game.config;
using torverix.game.models;
using torverix.game.views;
using strange.extensions.command.impl;
using System;
using UnityEngine;

namespace torverix.game.controllers
{
    public class AddNetworkObjectCommand : Command
    {
        [Inject]
        public NetworkObjectModel networkObject { get; set; }

        [Inject]
        public GameElementType type { get; set; }

        [Inject]
        public string resource { get; set; }

        [Inject]
        public IRaceModel raceModel { get; set; }

        [Inject(GameElements.GAME_UI)]
        public GameObject gameUI { get; set; }

        private Transform playerTf;

        public override void Execute()
        {

            try
            {
                // The environment is resolved by name at run time; LoadLevelCommand binds
                // GAME_ENVIRONMENT when a level finishes loading.
                GameObject env = (GameObject)injectionBinder.GetInstance(typeof(GameObject), GameElements.GAME_ENVIRONMENT);
                Transform environmentTf = env.GetComponent<Transform>();


                #region//creation of the gameobject
                GameObject go = LoadObject(environmentTf, resource);
                #endregion

                #region //ajout du behaviour de la go

                AbstractObjectView objectView = null;


                if (type == GameElementType.PLAYER)
                {
                    objectView = go.AddComponent<DynamicObjectView>();
                    OtherPlayerView otherPlayerView = objectView.gameObject.AddComponent<OtherPlayerView>();

                    CreatePlayerIcon(go.GetComponent<Transform>(), networkObject.ID);

                    otherPlayerView.SetName(networkObject.name);
                }
                else if (type == GameElementType.OBJECT)
                {
                    objectView = go.AddComponent<StaticObjectView>();
                }
                else if (type == GameElementType.BONUS)
                {
                    objectView = go.AddComponent<StaticObjectView>();
                }

                // Fallback so any other element type still gets a view and the calls below never
                // act on null.
                if (objectView == null) {
                    objectView = go.AddComponent<StaticObjectView>();
                }

                objectView.Init();  
                objectView.ID = networkObject.ID;
                // Offset between the server height and the shown height. For example, with
                // RaceHeight 100, Round 1 and y 250, the shown y is 150, so initialDeltaY is -100.
                objectView.initialDeltaY = JumpToPlayerLocalSpace(networkObject.position).y - networkObject.position.y;

                // World position is reset first, then the local position inside the environment is
                // set.
                objectView.GetTransform().position = Vector3.zero;
                objectView.GetTransform().localPosition = JumpToPlayerLocalSpace(networkObject.position);

                // The network position is stamped with the current time in milliseconds from
                // Timing.
                objectView.SetNetworkPosition(networkObject.position, Timing.CurrentMilliseconds());
                objectView.SetRotation(networkObject.rotation);
                #endregion
                
            }
            catch(Exception e)
            {
                Debug.Log(e);
            }
        }

        #region basics methodes

        /// <summary>
        /// Instantiates the Resources prefab at path res under env with zero position and unit
        /// scale; if nothing loads, Instantiate throws and Execute logs the error.
        /// </summary>
        private GameObject LoadObject(Transform env, string res)
        {
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load(res, typeof(GameObject))) as GameObject;
            Transform tf = go.GetComponent<Transform>();
            tf.parent = env;

            tf.position = Vector3.zero;
            tf.localScale = Vector3.one;
            tf.localPosition = Vector3.zero;

            return go;
        }
        #endregion

        /// <summary>
        /// Maps a server height into the current round: the remainder modulo RaceHeight plus Round
        /// whole race heights. C# % keeps the sign, so a negative y gives a negative remainder.
        /// </summary>
        private Vector3 JumpToPlayerLocalSpace(Vector3 position) {
            float localYPos = position.y % raceModel.RaceHeight;
            int rounds = GetRounds();

            float yPos = localYPos + (rounds * raceModel.RaceHeight);
            return new Vector3(position.x, yPos, position.z);
        }

        private int GetRounds(){
            return raceModel.Round;
        }


        /// <summary>
        /// Adds a remote player's icon to the game UI. The icon tracks tf, is marked as not local,
        /// is given the race height and carries the network id.
        /// </summary>
        private void CreatePlayerIcon(Transform tf, int id)
        {
            GameObject iconGo = UnityEngine.Object.Instantiate(Resources.Load("ui/PlayerIcon", typeof(GameObject))) as GameObject;
			PlayerIconView icon = gameUI.GetComponent<GameUIView>().AddPlayerIcon(iconGo);
            icon.isLocalPlayer = false;
            icon.SetTransform (tf);
            icon.SetRaceHeight(raceModel.RaceHeight);
            icon.ID = id;

        }


    }
}
