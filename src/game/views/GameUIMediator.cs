/*
 * Wires the in-game HUD to game signals. Boost, score, loader, death and finish events go from
 * signals into GameUIView methods. Going the other way, the view's boost-button and quit signals
 * become an input event and a quit-game dispatch. At registration it also copies the local player
 * ID and the invert-controls option into the view. Those values are only read then, so later
 * changes need the mediator to be registered again.
 */
using strange.extensions.mediation.impl;
using torverix.common;
using torverix.game.config;
using torverix.cross.models;
using torverix.cross.controllers;


namespace torverix.game.views
{
    public class GameUIMediator : Mediator
    {
        [Inject]
        public GameUIView view { get; set; }

        [Inject]
        public UpdateBoostLevelSignal updateBoostLevelSignal { get; set; }
        [Inject]
        public ActivateBoostSignal activateBoostSignal { get; set; }
        [Inject]
        public RegenerateBoostSignal regenerateBoostSignal { get; set; }
        [Inject]
        public PlayerScoreUpdateSignal playerScoreUpdateSignal { get; set; }
        [Inject]
        public GameOverSignal gameOverSignal { get; set; }
        [Inject]
        public OtherPlayerScoreUpdateSignal otherPlayerScoreUpdateSignal { get; set; }
        [Inject]
        public GameIsFullyReadySignal gameIsFullyReadySignal { get; set; }
        [Inject]
        public InputButtonSignal inputButtonSignal { get; set; }
        [Inject]
        public GameFinishSignal gameFinishSignal { get; set; }
        [Inject]
        public QuitGameSignal quitGameSignal { get; set; }
        [Inject]
        public ICrossModel crossModel { get; set; }
        [Inject]
        public IOptionsModel optionsModel { get; set; }

        public override void OnRegister()
        {
            updateBoostLevelSignal.AddListener(view.SetBoostLevel);
            activateBoostSignal.AddListener(view.OnBoostActivated);
            regenerateBoostSignal.AddListener(view.OnBoostDisabled);
            playerScoreUpdateSignal.AddListener(view.PlayerScoreUpdate);
            otherPlayerScoreUpdateSignal.AddListener(view.OtherPlayerScoreUpdate);
            gameIsFullyReadySignal.AddListener(view.DestroyLoaderView);
            gameOverSignal.AddListener(view.PlayerDie);
            view.OnBoostButtonClicked.AddListener(OnBoostButtonClicked);
            view.OnQuitGameSignal.AddListener(OnQuitGame);
            gameFinishSignal.AddListener(view.Reset);
            // The view compares this ID with each NetworkPlayerModel.ID to pick out the local
            // player's row in the score list.
            view.playerID = crossModel.ID;
            // A value of false changes nothing, so the view keeps whatever layout its positioners
            // already have.
            view.SetControlsPositions(optionsModel.InvertControls);
        }

        /// <summary>
        /// Each listener added in OnRegister is removed here. A new subscription needs a matching
        /// removal, or the view keeps being called after the mediator is removed.
        /// </summary>
        public override void OnRemove()
        {
            updateBoostLevelSignal.RemoveListener(view.SetBoostLevel);
            view.OnBoostButtonClicked.RemoveListener(OnBoostButtonClicked);
            view.OnQuitGameSignal.RemoveListener(OnQuitGame);
            activateBoostSignal.RemoveListener(view.OnBoostActivated);
            regenerateBoostSignal.RemoveListener(view.OnBoostDisabled);
            playerScoreUpdateSignal.RemoveListener(view.PlayerScoreUpdate);
            otherPlayerScoreUpdateSignal.RemoveListener(view.OtherPlayerScoreUpdate);
            gameIsFullyReadySignal.RemoveListener(view.DestroyLoaderView);
            gameOverSignal.RemoveListener(view.PlayerDie);
            gameFinishSignal.RemoveListener(view.Reset);
        }

        private void OnBoostButtonClicked(bool state)
        {
            // The boost button is reported as the JUMP input event. The bool passes on the pressed
            // or released state that the view received.
            this.inputButtonSignal.Dispatch(InputEvents.JUMP, state);
        }

        private void OnQuitGame()
        {
            this.quitGameSignal.Dispatch();
        }

        private void SetPlayerID()
        {
            view.playerID = 0;
        }
    }
}
