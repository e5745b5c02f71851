/*
 * Binds a BotView to the mediation system without adding any listeners or removal work.
 */
using torverix.common;
using torverix.game.config;
using strange.extensions.mediation.impl;

namespace torverix.game.views {

	public class BotMediator : Mediator {
        [Inject]
        public BotView view { get; set; }

        public override void OnRegister() {
        }

        public override void OnRemove() {
        }
    }
}
