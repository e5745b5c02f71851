/*
 * Connects the end-of-game view to game-wide signals. A winner signal is forwarded to the view's
 * FinishWithWinner, and the fully-ready signal hides the view. When the view fires its
 * endDelaySignal, the mediator dispatches the reload signal. OnRemove detaches the same three
 * listeners that OnRegister attached.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using torverix.cross.models;
using torverix.game.config;

namespace torverix.game.views {
    public class GameFinishMediator : Mediator {
        [Inject]
        public GameFinishView view { get; set; }

        [Inject]
        public GameFinishWithWinnerSignal gameFinishWithWinnerSignal { get; set; }
        [Inject]
        public ReloadGameSignal reloadGameSignal { get; set; }
        [Inject]
        public GameIsFullyReadySignal gameIsFullyReadySignal { get; set; }


        [Inject]
        public ICrossModel crossModel { get; set; }


        public override void OnRegister() {
            gameFinishWithWinnerSignal.AddListener(view.FinishWithWinner);
            gameIsFullyReadySignal.AddListener(view.Hide);
            view.endDelaySignal.AddListener(LoadNextLevelSignal);
            // The local player's ID is copied once, at registration, so a later change to
            // crossModel.ID does not reach the view.
            view.playerID = crossModel.ID;
        }

        public override void OnRemove() {
            gameFinishWithWinnerSignal.RemoveListener(view.FinishWithWinner);
            gameIsFullyReadySignal.RemoveListener(view.Hide);
            view.endDelaySignal.RemoveListener(LoadNextLevelSignal);
        }

        private void LoadNextLevelSignal() {
            reloadGameSignal.Dispatch();
        }
    }
}
