/*
 * Lets code that is not a MonoBehaviour start coroutines. After injection supplies the context
 * view, PostConstruct adds a RoutineRunnerBehaviour to it, and StartCoroutine forwards to that
 * component, so routines run only while that GameObject is active.
 */
using UnityEngine;
using strange.extensions.context.api;
using System.Collections;

namespace torverix.common
{
	/// <summary>
	/// Allows other contexts to start coroutines
	/// </summary>
	[Implements(typeof(IRoutineRunner),strange.extensions.injector.api.InjectionBindingScope.CROSS_CONTEXT)]
	public class RoutineRunner : IRoutineRunner
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView {get;set;}


		private RoutineRunnerBehaviour mb;

		public RoutineRunner()
		{}

		[PostConstruct]
		public void PostConstruct()
		{
			mb = this.contextView.AddComponent<RoutineRunnerBehaviour>();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return mb.StartCoroutine(routine);
		}
	}
}
