/*
 * Command that receives a context view, a target screen and an additive flag; its Execute performs
 * no action, so running it only requires those bindings to resolve.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using torverix.common;
using strange.extensions.context.api;
using strange.extensions.injector.api;

namespace torverix.game.controllers
{
	class LoadExternalContextCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView{ get; set; }

		[Inject]
		public CommonScreens screen {get; set;}

		[Inject]
		public bool additive{ get; set; }

		public override void Execute ()
		{
		}
    }
}
