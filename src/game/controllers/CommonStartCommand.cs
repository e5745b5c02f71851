/*
 * Starts the shared game flow: it shows the loading view, asks for a sync with server time, and
 * records a "game.start" analytics event.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using UnityEngine;
using torverix.common;
using torverix.cross.config;
using torverix.cross.utils;
using torverix.cross.models;
using torverix.cross.controllers;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using strange.extensions.injector.api;
using UnityEngine.Analytics;

namespace torverix.game.controllers
{
    public class CommonStartCommand : Command
	{
        [Inject]
        public IInput input { get; set; }

        [Inject]
        public IGameNetworkListener networkListenerForGame { get; set; }

        [Inject]
        public SetLoadingViewSignal setLoadingViewSignal { get; set; }

        [Inject]
        public SyncWithServerTimeSignal syncWithServerTimeSignal { get; set; }

        public override void Execute()
        {
            Debug.Log("Common start command executed");
            setLoadingViewSignal.Dispatch();
            syncWithServerTimeSignal.Dispatch();
            // The parameter dictionary is empty, so only the event name is recorded.
            Analytics.CustomEvent("game.start", new Dictionary<string, object> { });
        }
	}
}
