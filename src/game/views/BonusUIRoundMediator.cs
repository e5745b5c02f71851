/*
 * Binds a BonusUIRoundView to the mediation system; it receives the view but adds no listeners and
 * does nothing on removal.
 */
using torverix.common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace torverix.game.views {
	public class BonusUIRoundMediator : Mediator {
        [Inject]
        public BonusUIRoundView view { get; set; }

        public override void OnRegister() {
        }

        public override void OnRemove() {
        }
    }
}
