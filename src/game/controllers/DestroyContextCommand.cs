/*
 * Command that receives a context view, a screen, the game-over signal and the main camera; its
 * Execute performs no action, so running it only requires those bindings to resolve.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using torverix.common;
using strange.extensions.context.api;
using torverix.cross.controllers;
using torverix.cross.config;
using torverix.cross.models;
using torverix.game.config;
using torverix.cross.utils;
using strange.extensions.injector.api;

namespace torverix.game.controllers
{
    class DestroyContextCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject]
        public CommonScreens screen { get; set; }

        [Inject]
        public GameOverSignal GameOverSignal { get; set; }

        [Inject(CommonElements.MAIN_CAMERA)]
        public GameObject otherCamera { get; set; }


        public override void Execute()
        {

        }
    }
}
