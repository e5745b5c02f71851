using UnityEngine;

namespace torverix.common
{
	/// <summary>
	/// MonoBehaviour for the IRoutineRunner to use.
	/// </summary>
	public class RoutineRunnerBehaviour : MonoBehaviour
	{
		/// <summary>
		/// Empty host component, present only so coroutines have a MonoBehaviour.
		/// </summary>
		public RoutineRunnerBehaviour ()
		{}
	}
}
