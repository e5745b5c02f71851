/*
 * Connects the about view to button input: while this mediator is registered, each
 * InputButtonSignal dispatch calls the view's OnButtonPressed.
 */
using torverix.common;
using strange.extensions.mediation.impl;

namespace torverix.menu.views
{
    public class AboutMediator : Mediator
    {
        public AboutMediator()
        {
        }

        [Inject]
        public AboutView view { get; set; }
        [Inject]
        public InputButtonSignal inputButtonSignal { get; set; }

        public override void OnRegister()
        {
            inputButtonSignal.AddListener(view.OnButtonPressed);
        }

        /// <summary>
        /// Unsubscribes the same handler that OnRegister added, so the view stops receiving input
        /// once the mediator is removed.
        /// </summary>
        public override void OnRemove()
        {
            inputButtonSignal.RemoveListener(view.OnButtonPressed);
        }
    }
}
