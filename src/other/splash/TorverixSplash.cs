/*
 * Waits until the engine splash screen is no longer showing, then after wait seconds loads
 * sceneToLoad asynchronously in place of the current scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace torverix.other.splash
{
    public class TorverixSplash : MonoBehaviour
    {
		public string sceneToLoad = "cross";
        public float wait = 3f;

        private bool scheduled;

        void Update ()
        {
           if (Application.isShowingSplashScreen || scheduled) {
                return;
            }

            // Set before Invoke so that later frames do not schedule the load again.
            scheduled = true;
            Invoke("LoadNext", wait);
		}

        void LoadNext()
        {
            StartCoroutine(LoadSceneAsync());
        }

        IEnumerator LoadSceneAsync()
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneToLoad, LoadSceneMode.Single);

            yield return async;
            yield return new WaitForEndOfFrame();
        }
    }
}
