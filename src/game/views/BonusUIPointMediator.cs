/*
 * Binds a BonusUIPointView to the mediation system; it receives the view but adds no listeners and
 * does nothing on removal.
 */
using torverix.common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace torverix.game.views {
	public class BonusUIPointMediator : Mediator {
        [Inject]
        public BonusUIPointView view { get; set; }

        public override void OnRegister() {
        }

        public override void OnRemove() {
        }
    }
}
