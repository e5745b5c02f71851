/*
 * Final step of the startup sequence: it logs an app.launch analytics event with no parameters and
 * loads the start menu non-additively.
 */
using System.Collections.Generic;

using strange.extensions.command.impl;
using strange.extensions.context.api;

using torverix.common;
using torverix.cross.models;
using torverix.cross.config;

using UnityEngine.Analytics;

namespace torverix.cross.controllers
{
	class StartCrossContextCommand : Command{
		[Inject]
		public LoadContextSignal loadContextSignal{get;set;}
		
		/// <summary>
		/// Injecting IInput here creates the GamepadInput singleton, whose PostConstruct starts
		/// polling.
		/// </summary>
		[Inject]
		public IInput input{get;set;}
		
		[Inject]
		public ICrossNetworkListener crossNetworkListener{get;set;}
		
		public override void Execute(){

			Analytics.CustomEvent("app.launch", new Dictionary<string, object>() { });
			
			loadContextSignal.Dispatch(CommonScreens.START_MENU, false);
			
		}
	}
}
