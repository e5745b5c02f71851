using torverix.common;
using torverix.game.config;
using torverix.game.models;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using UnityEngine;

namespace torverix.game.views {
	/// <summary>
	/// Animation part of the remote car view; the network smoothing is in DynamicObjectView.Network.cs.
	/// </summary>
	public partial class DynamicObjectView : AbstractObjectView {
		
		public Animator animatorRoot;

        public void playAnimation(string name) {
			animatorRoot.Play(name);
		}
	}
}
