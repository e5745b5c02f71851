/*
 * Resets the race for a new run by pointing the camera follow signal at the local player's
 * transform and setting the race round back to 0.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using torverix.cross.config;
using torverix.game.config;
using torverix.game.models;
using strange.extensions.context.api;
using torverix.game.views;
using torverix.common;

namespace torverix.game.controllers
{
    public class ResetGameCommand : Command
    {

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject]
        public IRaceModel raceModel { get; set; }

        [Inject]
        public CameraFollowTransformSignal cameraFollowSignal { get; set; }

        [Inject(GameElements.PLAYER)]
        public PlayerView  playerView { get; set; }

        public override void Execute()
        {
            cameraFollowSignal.Dispatch(playerView.gameObject.GetComponent<Transform>());
            // With Round at 0, JumpToPlayerLocalSpace in AddNetworkObjectCommand adds no whole
            // race heights.
            raceModel.Round = 0;
        }
    }
}
