/*
 * An object view that adds nothing to AbstractObjectView; Start only runs the base setup.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace torverix.game.views
{
    public class StaticObjectView : AbstractObjectView
    {
        protected override void Start()
        {
            base.Start();
        }
    }
}
