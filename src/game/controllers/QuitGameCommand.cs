/*
 * Leaves the game by logging and dispatching LoadContextSignal for the START_MENU screen with
 * false as its second argument.
 */
using torverix.cross.config;
using torverix.game.controllers;
using torverix.cross.utils;
using torverix.game.models;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using UnityEngine;
using torverix.common;
using torverix.game.config;
using strange.extensions.context.api;

namespace torverix.game.controllers
{
    class QuitGameCommand : Command
    {
        [Inject]
        public LoadContextSignal loadContextSignal { get; set; }


        public override void Execute()
        {
            Debug.Log("Quit game");

            loadContextSignal.Dispatch(CommonScreens.START_MENU, false);
        }
    }
}
