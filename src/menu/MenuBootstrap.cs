/*
 * Entry point for the menu scene. Its Start creates the MenuContext, with this object as the
 * context view.
 */
using UnityEngine;
using strange.extensions.context.impl;
using torverix.menu.config;
using torverix.common;

namespace torverix.menu {
    public class MenuBootstrap : ContextView {

        private void Start() {
            context = new MenuContext(this);
        }
    }
}
