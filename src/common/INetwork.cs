using SocketIO;
using System;
using UnityEngine;

namespace torverix.common
{
    /**
	 * Service to manage socket events (with SocketIO)
	 */
    public interface INetwork
    {
        void Init();

        void Listen( string key, Action<NetworkEvent> callback );

        /// <summary>
        /// Takes no callback, so every listener for the key is removed.
        /// </summary>
        void RemoveAllListeners( string key );

        //! Send method to send event to server (key,json)
        void Send( string key, JSONObject json );
    }
}
