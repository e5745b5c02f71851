/*
 * Sends network updates for remote players to the matching DynamicObjectView. It subscribes to the
 * shared update signal when registered and unsubscribes when removed. Every such mediator receives
 * every update, so each one applies only the updates whose model ID equals its view's ID.
 */
namespace torverix.game.views
{
    public class OtherPlayerMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public OtherPlayerView emptyView { get; set; }

        [Inject]
        public config.OtherPlayerUpdateSignal otherPlayerUpdateSignal { get; set; }

        private DynamicObjectView view;

        public override void OnRegister()
        {
            // The view that takes the updates is fetched from this mediator's own GameObject.
            this.view = this.GetComponent<DynamicObjectView>();
            this.otherPlayerUpdateSignal.AddListener(this.OnPlayerUpdate);
        }

        public override void OnRemove()
        {
            this.otherPlayerUpdateSignal.RemoveListener(this.OnPlayerUpdate);
        }

        private void OnPlayerUpdate(models.NetworkObjectModel model, long time)
        {
            if (this.view.ID != model.ID)
            {
                return;
            }
            // Sets the position first, which also activates the object if it was hidden, and then
            // the rotation.
            this.view.SetNetworkPosition(model.position, time);
            this.view.SetRotation(model.rotation);
        }
    }
}
