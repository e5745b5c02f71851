/*
 * Adapts a SocketIOComponent to INetwork by wrapping incoming SocketIOEvents into NetworkEvents
 * and forwarding emits. Init has to run before Listen, RemoveAllListeners or Send, because Init
 * resolves the socket.
 */
using UnityEngine;
using System;

using SocketIO;

namespace torverix.common
{
    public class SocketIONetwork : INetwork
    {
		private SocketIOComponent socket;
		

		void INetwork.Init(){
			// If no object carries the Network tag, socketObj is null and the next line throws.
			GameObject socketObj = GameObject.FindWithTag("Network");
			socket = socketObj.GetComponent<SocketIOComponent>();
		}
		
		[Inject]
		public IRoutineRunner runner{get;set;}

		
		public void Listen(string key, System.Action<NetworkEvent> callback){
			socket.On(key, (e) => {
				callback(ToNetworkEvent(e));
			});
		}
		
		public void RemoveAllListeners(string key){
			socket.OffAll(key);
		}
		
		public void Send(string key, JSONObject json){
			socket.Emit(key, json);
		}
		
		private NetworkEvent ToNetworkEvent(SocketIO.SocketIOEvent e){
			return new NetworkEvent(e.name, e.data);
		}
		
    }
}
