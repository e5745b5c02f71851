/*
 * First start command used when the menu context is the first context. It only logs, and
 * CommonStartCommand runs after it.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;



namespace torverix.menu.controllers {
    public class MenuIndependentStartCommand : Command {

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute() {
            Debug.Log("Start Menu Independent");
        }
    }
}
