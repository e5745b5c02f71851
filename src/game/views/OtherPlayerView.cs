/*
 * Shows a remote player's name on a child TextMesh. SetName looks up the TextMesh itself if Start
 * has not run yet, so a name can be set right after the object is created.
 */
using UnityEngine;

namespace torverix.game.views
{
    public class OtherPlayerView : strange.extensions.mediation.impl.View
    {
        private TextMesh nameMesh;

        protected override void Start()
        {
            this.nameMesh = this.GetComponentInChildren<TextMesh>();
        }

        public void SetName(string name)
        {
            if (this.nameMesh == null)
            {
                this.nameMesh = this.GetComponentInChildren<TextMesh>();
            }
            this.nameMesh.text = name;
        }
    }
}
