using strange.extensions.command.impl;
using torverix.common;
using torverix.cross.config;

namespace torverix.cross.controllers
{
	/// <summary>
	/// Asks the server for its clock; CrossNetworkListener handles the answer.
	/// </summary>
	class SyncToServerTimeCommand : Command{
		[Inject]
		public INetwork network{get;set;}

		public override void Execute(){
			network.Send(CrossNetworkEvents.SERVER_TIME, new JSONObject());
		}
	}
}
