/*
 * First start command used when the menu is not the first context. It only logs, and
 * CommonStartCommand runs after it. Its context view and main camera are injected but not used.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using torverix.common;
using torverix.cross.config;


namespace torverix.menu.controllers {
    public class MenuModuleStartCommand : Command {

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject(CommonElements.MAIN_CAMERA)]
        public Camera mainCamera { get; set; }

        public override void Execute() {
            Debug.Log("Start Menu Module");
        }
    }
}
