/*
 * Obsolete command whose Execute has an empty body, so running it only injects sceneName.
 */
using System;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace torverix.cross.controllers
{
    [System.Obsolete]
    public class DestroySceneCommand : Command
    {
        [Inject]
        public string sceneName { get; set; }

        public override void Execute()
        {
        }

    }
}
