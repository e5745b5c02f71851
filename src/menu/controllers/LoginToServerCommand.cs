/*
 * Sends a login request to the server. The payload is a JSON object holding only the player's
 * name. It then runs a connection test and dispatches the result as the connection status. A
 * failed test only logs the error; the login is not sent again.
 */
using strange.extensions.command.impl;
using torverix.menu.config;
using torverix.common;
using torverix.cross.models;
using UnityEngine;





namespace torverix.menu.controllers {
    public class LoginToServerCommand : Command {

        [Inject]
        public string name { get; set; }

        [Inject]
        public INetwork network { get; set; }

        [Inject]
        public ChangeConnectionStatusSignal changeConnectionStatusSignal { get; set; }


        public override void Execute() {
            // The payload is {"name": <name>}, sent under the PLAYER_LOGIN event.
            JSONObject result = new JSONObject();
            result.AddField("name", this.name);
            network.Send(MenuNetworkEvents.PLAYER_LOGIN, result);
           
            ConnectionTester.TestConnection(delegate (bool available, string msg) {
                changeConnectionStatusSignal.Dispatch(available);
                if (!available)
                {
                    Debug.Log("Lost connection"+msg);

                }
            });
        }

    }
}
