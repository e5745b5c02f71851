/*
 * Turns a mobile input code into axis input: RIGHT and LEFT each dispatch InputAxisSignal with
 * that code and level 1, and any other code is ignored.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.common;
using strange.extensions.context.api;
using strange.extensions.command.api;
using torverix.cross.controllers;

namespace torverix.game.controllers
{
	class MobileControllerCommand : Command
	{
        [Inject]
        public InputButtonSignal inputButtonSignal { get; set; }

        [Inject]
        public InputAxisSignal inputAxisSignal { get; set; }

        /// <summary>
        /// Filled from the int payload of MobileControllerSignal when that signal is bound to this
        /// command.
        /// </summary>
        [Inject]
        public int input { get; set; }

        public override void Execute()
        {

            if (input == InputEvents.RIGHT)
            {
                inputAxisSignal.Dispatch(InputEvents.RIGHT, 1);
            }
            else if (input == InputEvents.LEFT)
            {
                inputAxisSignal.Dispatch(InputEvents.LEFT, 1);
            }
        }
    }

}
