/*
 * Drives the in-game HUD. It shows the boost gauge and button state, the current and best score, a
 * ranked score table of all players, and icons on a mini race track. Its mediator calls its
 * internal methods when signals arrive. User actions go back out only through OnBoostButtonClicked
 * and OnQuitGameSignal. The best score survives deaths, but Reset clears it along with everything
 * else.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using torverix.common;
using torverix.game.models;

namespace torverix.game.views
{
    public class GameUIView : View
    {
        [Header("Loading Hiding")]
        public GameObject loaderBackground;

        [Header("Scores")]
        public Text scoresPositions;
        public Text scoresNames;
        public Text scoresScores;
        public Text playerScore;
        public Text topScore;

        [Header("Position")]
        public Text playerPosition;

        [Header("Boost")]
        public Image boostLevel;
        public Button boostButton;

        [Header("MiniRace")]
        public RectTransform miniRace;
        [Header("UIPositionners")]

        public UIPositionner boostPositionner;
        public UIPositionner controlKnobPositionner;
        public UIPositionner controlButtonPositionner;

        [Header("Buttons")]
        public Button backButton;

        /// <summary>
        /// MAX_PLAYERS_SCORES is static, so it is set before any instance field initializer runs,
        /// and this array therefore has 5 slots.
        /// </summary>
        private NetworkPlayerModel[] playersScores = new NetworkPlayerModel[MAX_PLAYERS_SCORES];
        private static int MAX_PLAYERS_SCORES = 5;
        /// <summary>
        /// bestScore is the highest score reached before a death. currentScore mirrors the score
        /// being shown. Only Reset sets both back to zero.
        /// </summary>
        private int bestScore;
        private int currentScore;
        private bool isBoostActivated;


        internal Signal<bool> OnBoostButtonClicked = new Signal<bool>();
        internal Signal OnQuitGameSignal = new Signal();              

        /// <summary>
        /// The mediator sets this from the shared model. The score list uses it to highlight the
        /// local player.
        /// </summary>
        internal int playerID { get; set; }

        protected override void Start()
        {
            base.Start();

            // On TV builds the back button is hidden.
            if (Constants.IS_TV)
            {
                backButton.gameObject.SetActive(false);
            }
            // Reset sets the score texts to their empty or zero state before the first update
            // arrives.
            Reset();
        }

        internal void Reset()
        {
            scoresNames.text = string.Empty;
            scoresPositions.text = string.Empty;
            scoresScores.text = string.Empty;
            topScore.text = "TOP : 0";
            bestScore = 0;
            playerScore.text = "0";
            currentScore = 0;
        }

        internal void DestroyLoaderView()
        {
            UnityEngine.Object.Destroy(loaderBackground);
        }

        internal void ClearScoreList()
        {

        }

        internal void SetScoresList(Dictionary<string, int> scoresList)
        {

        }

        internal void SetPlayerPosition(int position)
        {

        }

        internal void SetBoostLevel(float level)
        {
            // Image.fillAmount works on a 0 to 1 scale, while level is a percentage. For example,
            // a level of 50 gives a fill of 0.5.
            boostLevel.fillAmount = level / 100;
        }

        /// <summary>
        /// The state is passed straight to the mediator, which dispatches it as a JUMP input event.
        /// </summary>
        public void ActivateBoost(bool state)
        {
            OnBoostButtonClicked.Dispatch(state);
        }

        public void PlayerScoreUpdate(NetworkPlayerModel player)
        {
            this.playerScore.text = "" + player.score;
            currentScore = player.score;
        }

        public void PlayerDie()
        {
            // The best score changes only when the current one is strictly higher. For example,
            // with a best of 12 and a current score of 15, the display becomes "TOP : 15", and
            // then the current score drops to 0.
            if (bestScore < currentScore)
            {
                bestScore = currentScore;
                topScore.text = "TOP : " + bestScore;
            }

            playerScore.text = "0";
            currentScore = 0;
        }

        public void OtherPlayerScoreUpdate(List<NetworkPlayerModel> players)
        {
            NetworkPlayerModel[] scores = BuildScores(players);
            UpdateListOfScores(scores);
        }

        private void UpdatePositionUI(NetworkPlayerModel[] arrayScores)
        {
            for (int i = 0; i < arrayScores.Length; i++)
            {
                if (arrayScores[i].ID == playerID)
                {
                }
            }
        }

        /// <summary>
        /// Builds three newline-separated columns (position, name, score) in parallel so their
        /// lines stay aligned. It stops at the first null entry. The local player's row is wrapped
        /// in size tags in every column and in a colour tag for the name. Positions are shown
        /// starting at 1.
        /// </summary>
        private void UpdateListOfScores(NetworkPlayerModel[] arrayScores)
        {
            StringBuilder sbp = new StringBuilder();
            StringBuilder sbn = new StringBuilder();
            StringBuilder sbs = new StringBuilder();

            for (int i = 0; i < arrayScores.Length; i++)
            {
                if (arrayScores[i] == null)
                {
                    break;
                }

                if (i > 0)
                {
                    sbn.Append("\n");
                    sbs.Append("\n");
                    sbp.Append("\n");
                }

                if (arrayScores[i].ID == playerID)
                {
                    sbn.Append("<size=30><color=#EC614EFF>");
                    sbn.Append(arrayScores[i].name);
                    sbn.Append("</color></size>");
                    sbs.Append("<size=30>");
                    sbs.Append(arrayScores[i].score);
                    sbs.Append("</size>");
                    sbp.Append("<size=30>");
                    sbp.Append(i + 1);
                    sbp.Append("</size>");
                }
                else
                {
                    sbn.Append(arrayScores[i].name);
                    sbs.Append(arrayScores[i].score);
                    sbp.Append(i + 1);
                }
            }
            scoresNames.text = sbn.ToString();
            scoresPositions.text = sbp.ToString();
            scoresScores.text = sbs.ToString();
        }

        private NetworkPlayerModel[] BuildScores(List<NetworkPlayerModel> players)
        {
            NetworkPlayerModel[] arrayScores = players.ToArray();
            // The comparator returns npm2.score - npm.score, which sorts in descending order. For
            // example, scores 3 and 7 end up as 7 then 3. Array.Sort is unstable, so players with
            // equal scores may appear in either order.
            Array.Sort(arrayScores, (npm, npm2) => { return npm2.score - npm.score; });

            return arrayScores;

        }

        /// <summary>
        /// SetParent keeps the world transform by default, so the local scale is set back to 1
        /// after reparenting under miniRace.
        /// </summary>
        public PlayerIconView AddPlayerIcon(GameObject icon)
        {
            RectTransform tf = icon.GetComponent<RectTransform>();
            tf.SetParent(miniRace);
            tf.localScale = Vector3.one;

            return icon.AddComponent<PlayerIconView>();
        }

        internal void OnBoostActivated()
        {
            // The pressed animation trigger fires only once per activation. Repeated activation
            // signals are ignored until OnBoostDisabled clears the flag.
            if (isBoostActivated)
            {
                return;
            }

            isBoostActivated = true;
            boostButton.animator.SetTrigger(boostButton.animationTriggers.pressedTrigger);
        }

        internal void OnBoostDisabled()
        {
            isBoostActivated = false;
            boostButton.animator.SetTrigger(boostButton.animationTriggers.normalTrigger);
        }

        internal void SetControlsPositions(bool inverted)
        {
            // Only the "invert" layout is applied here. When the option is false, the positioners
            // are not called.
            if (inverted)
            {
                boostPositionner.SetUIPosition("invert");
                controlKnobPositionner.SetUIPosition("invert");
                controlButtonPositionner.SetUIPosition("invert");
            }
        }

        public void QuitGame()
        {
            this.OnQuitGameSignal.Dispatch();
        }
    }
}
