/*
 * Turns the start line view's trigger event into PlayerPassTheStartLineSignal. The listener is
 * added when the mediator is registered and removed when it is removed.
 */
using torverix.game.config;
using torverix.common;
using strange.extensions.signal.impl;
using torverix.cross;
using torverix.cross.config;

namespace torverix.game.views
{
    public class StartLineMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public StartLineView view { get; set; }

        [Inject]
        public PlayerPassTheStartLineSignal playerPassTheStartLineSignal { get; set; }

        [Inject]
        public GameIsFullyReadySignal gameIsFullyReadySignal { get; set; }

        public override void OnRegister()
        {
            this.view.OnPlayerTriggerEnter.AddListener(this.OnPlayerPassLine);
        }

        public override void OnRemove()
        {
            this.view.OnPlayerTriggerEnter.RemoveListener(this.OnPlayerPassLine);
        }

        /// <summary>
        /// Fires once for each trigger the view accepts, and StartLineView allows at most one per
        /// second.
        /// </summary>
        private void OnPlayerPassLine()
        {
            this.playerPassTheStartLineSignal.Dispatch();
        }
    }
}
