/*
 * Ends a game on this client: it counts one more finished party in the cross model, stops all
 * sound, and asks the server to leave the room.
 */
using torverix.cross.config;
using torverix.cross.models;
using torverix.game.controllers;
using torverix.game.models;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using UnityEngine;
using torverix.common;

namespace torverix.game.controllers
{
    public class GameFinishCommand : Command
    {
        [Inject]
        public StopAllSoundSignal stopAllSoundSignal { get; set; }

        [Inject]
        public INetwork network { get; set; }

        [Inject]
        public IRoutineRunner runner { get; set; }

        [Inject]
        public ICrossModel crossModel { get; set; }

        public override void Execute()
        {
            crossModel.Parties++;
            stopAllSoundSignal.Dispatch();
            // The leave request sends an empty JSON object as its payload.
            JSONObject jsEvent = new JSONObject();

            network.Send("room:leave", jsEvent);
        }
    }
}
