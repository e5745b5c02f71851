using UnityEngine;
using torverix.common;
using torverix.cross.config;

namespace torverix.cross.controllers
{
	/// <summary>
	/// Takes the server's clock from server:time into Timing, then tells the sync is over.
	/// </summary>
	public class CrossNetworkListener : ICrossNetworkListener
	{
		[Inject]
		public INetwork network{get;set;}
		[Inject]
		public SyncWithServerTerminatedSignal syncWithServerTerminatedSignal{get;set;}

		[PostConstruct]
		public void Init()
		{
			Debug.Log("Init CrossNetworkListener");
			network.Listen(CrossNetworkEvents.SERVER_TIME, OnServerTime);
		}

		/// <summary>
		/// The server sends its time in ms as a string field "time".
		/// </summary>
		private void OnServerTime(NetworkEvent e)
		{
			Timing.SetServerTime(NetworkEvent.GetStringAsLong("time", e.Data));
			syncWithServerTerminatedSignal.Dispatch();
		}
	}
}
