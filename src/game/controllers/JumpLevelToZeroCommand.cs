/*
 * Wraps the endless race vertically: it moves the whole level down by one RaceHeight, keeps the
 * camera at the same vertical offset from the player, and increments the race round.
 */
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.command.api;
using torverix.cross.models;
using torverix.game.config;
using torverix.game.models;
using torverix.game.views;

namespace torverix.game.controllers
{
	public class JumpLevelToZeroCommand : Command
	{
        [Inject]
        public Vector3 positionLastElement { get; set; }

        [Inject]
        public float heightLastElement { get; set; }

        [Inject(GameElements.GAME_CAMERA)]
        public Camera gameCamera { get; set; }


        [Inject(GameElements.PLAYER)]
        public PlayerView playerView { get; set; }

        [Inject(GameElements.GAME_ENVIRONMENT)]
        public GameObject environment { get; set; }

        [Inject]
        public IRaceModel raceModel { get; set; }


        public override void Execute()
        {
            Transform camTf = gameCamera.GetComponent<Transform>();
            Transform playerTf = playerView.GetComponent<Transform>();
            Transform levelTf = environment.GetComponent<Transform>();


            // The offset is captured before the level moves. For example, a player at 40 and a
            // camera at 35 give 5, so the camera is set to 40 - 5 = 35.
            float heightDifference = playerTf.position.y - camTf.position.y;
            float resetLevelPosition = levelTf.position.y - raceModel.RaceHeight;

            levelTf.position = new Vector3(levelTf.position.x, resetLevelPosition, levelTf.position.z);
            camTf.position = new Vector3(camTf.position.x, playerTf.position.y - heightDifference, camTf.position.z);

            // Round counts these jumps. AddNetworkObjectCommand adds Round * RaceHeight when
            // placing remote objects, and ResetGameCommand sets Round back to 0.
            raceModel.Round++;

        }

    }
}
