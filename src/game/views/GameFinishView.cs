using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using torverix.game.models;

namespace torverix.game.views
{
    /// <summary>
    /// End-of-game panel: shows the winner, then dispatches endDelaySignal after endDelay seconds.
    /// </summary>
    public class GameFinishView : View
    {
        public GameObject panel;
        public Text winnerText;
        public float endDelay = 5f;

        internal readonly Signal endDelaySignal = new Signal();

        internal int playerID { get; set; }

        /// <summary>
        /// The winner is the player with the highest score; the local player is told "YOU WIN".
        /// </summary>
        internal void FinishWithWinner(List<NetworkPlayerModel> players)
        {
            NetworkPlayerModel winner = null;
            foreach (NetworkPlayerModel player in players)
            {
                if (winner == null || player.score > winner.score)
                {
                    winner = player;
                }
            }
            if (winner != null)
            {
                winnerText.text = winner.ID == playerID ? "YOU WIN!" : winner.name + " WINS!";
            }
            panel.SetActive(true);
            StartCoroutine(EndDelay());
        }

        internal void Hide()
        {
            panel.SetActive(false);
        }

        private IEnumerator EndDelay()
        {
            yield return new WaitForSeconds(endDelay);
            endDelaySignal.Dispatch();
        }
    }
}
