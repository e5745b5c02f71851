/*
 * Start command for the game module when it runs on its own; it only logs a message and does not
 * use the injected context view.
 */
using UnityEngine;
using strange.extensions.injector.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;

using torverix.common;
using strange.extensions.context.api;
using torverix.game.config;

namespace torverix.game.controllers
{
    public class GameIndependentStartCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute()
        {
            Debug.Log("Start GameIndependant");
        }
    }
}
