/*
 * Asks the server to join the room named in the cross model by sending a "room:join" event with a
 * name field.
 */
using torverix.common;
using torverix.cross.models;
using strange.extensions.command.impl;
using UnityEngine;

namespace torverix.game.controllers
{
    class JoinRoomCommand : Command
    {
        [Inject]
        public INetwork network { get; set; }
        [Inject]
        public ICrossModel crossModel { get; set; }


        public override void Execute()
        {
            JSONObject jsEvent = new JSONObject();
            // An empty room name falls back to the room name "default".
            if (crossModel.RoomName.Equals(string.Empty))
            {
                jsEvent.AddField("name", "default");
            }
            else
            {
                jsEvent.AddField("name", crossModel.RoomName);
            }
            network.Send("room:join", jsEvent);
        }
    }
}
