/*
 * Relays a bonus pickup to the rest of the game: when the view reports that the player took it,
 * the mediator dispatches the global PlayerTakeBonusSignal with that view as its argument.
 */
using torverix.common;
using torverix.game.config;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace torverix.game.views {
	public class BonusMediator : Mediator {
        [Inject]
        public BonusView view { get; set; }

        [Inject]
        public PlayerTakeBonusSignal playerTakeBonusSignal { get; set; }

        public override void OnRegister() {
            view.PlayerTakeBonus.AddListener(PlayerTakeBonus);
        }

        /// <summary>
        /// Removes the same listener that OnRegister added, so a removed mediator no longer relays
        /// pickups.
        /// </summary>
        public override void OnRemove() {
            view.PlayerTakeBonus.RemoveListener(PlayerTakeBonus);
        }

        public void PlayerTakeBonus() {
            playerTakeBonusSignal.Dispatch(view);
        }
    }
}
