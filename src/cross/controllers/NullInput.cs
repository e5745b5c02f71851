/*
 * IInput that only logs on construction and dispatches no input signals.
 */
using UnityEngine;

using strange.extensions.command.impl;

using torverix.common;
using torverix.cross.config;

namespace torverix.cross.controllers{
	class NullInput : IInput{

		[PostConstruct]
		public void Init()
		{
			Debug.Log("No input set : NullInput implementation used");
		}
		
	}
	
}
