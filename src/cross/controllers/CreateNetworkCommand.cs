using strange.extensions.command.impl;
using torverix.common;

namespace torverix.cross.controllers
{
	/// <summary>
	/// First startup step: hooks the network service to the socket object.
	/// </summary>
	class CreateNetworkCommand : Command{
		[Inject]
		public INetwork network{get;set;}

		public override void Execute(){
			network.Init();
		}
	}
}
