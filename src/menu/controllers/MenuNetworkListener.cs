/*
 * Bridges the network layer to the menu: login events received from the network are unpacked into
 * status, name and id and sent on as a PlayerLoggedSignal.
 */
using torverix.common;
using torverix.menu.config;
using UnityEngine;

namespace torverix.menu.controllers
{
    public class MenuNetworkListener : IMenuNetworkListener
    {
        public MenuNetworkListener()
        {
        }

        [Inject]
        public INetwork network { get; set; }
        [Inject]
        public PlayerLoggedSignal playerLoggedSignal { get; set; }

        /// <summary>
        /// Marked PostConstruct so both injected properties are set before Listen uses network.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            Debug.Log("Init MenuNetworkListener");
            network.Listen(MenuNetworkEvents.PLAYER_LOGIN, PlayerLogged);
        }

        private void PlayerLogged(NetworkEvent e)
        {
            var status = NetworkEvent.GetBool("status", e.Data);
            var name = NetworkEvent.GetString("name", e.Data);
            var id = NetworkEvent.GetInt("id", e.Data);
            playerLoggedSignal.Dispatch(status, name, id);
        }
    }
}
