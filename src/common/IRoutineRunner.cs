using System.Collections;
using UnityEngine;

namespace torverix.common
{
    /**
	 * Service to run Coroutine
	 * This is helper in the case we need StartCoroutine in non-MonoBehaviour classes
	 */
    public interface IRoutineRunner
    {
        /// <summary>
        /// The returned Coroutine can be yielded on to wait for completion.
        /// </summary>
        Coroutine StartCoroutine( IEnumerator method );
    }
}
