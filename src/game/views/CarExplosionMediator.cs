/*
 * Mediator for the car explosion; it registers no listeners and does nothing when registered or
 * removed.
 */
using torverix.game.config;
using UnityEngine;
using strange.extensions.signal.impl;

namespace torverix.game.views
{
    public class CarExplosionMediator : strange.extensions.mediation.impl.Mediator
    {
        public override void OnRegister()
        {
        }

        public override void OnRemove()
        {
        }
    }
}
