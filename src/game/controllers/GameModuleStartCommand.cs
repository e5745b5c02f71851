/*
 * Start command for the game module: it logs and deactivates the GameObject bound as MAIN_CAMERA,
 * so that camera stops rendering while the game runs.
 */
using UnityEngine;
using strange.extensions.injector.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;

using torverix.common;
using strange.extensions.context.api;
using torverix.game.config;
using torverix.game.views;

namespace torverix.game.controllers
{
    public class GameModuleStartCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject(CommonElements.MAIN_CAMERA)]
        public GameObject otherCamera { get; set; }

        public override void Execute()
        {
            Debug.Log("Start Module Game");
            otherCamera.SetActive(false);
        }
    }
}
