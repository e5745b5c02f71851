/*
 * Scene entry point that caps TV builds at 60 fps and creates the cross context.
 */
using strange.extensions.context.impl;
using UnityEngine;

namespace torverix.cross
{
	/*Main class */
	public class CrossBootstrap : ContextView {
		
		void Start () {
			if(common.Constants.IS_TV) Application.targetFrameRate = 60;
			context = new MyCrossContext(this);
		}

	}
}
