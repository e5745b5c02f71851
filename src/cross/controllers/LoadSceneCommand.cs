/*
 * Loads a scene additively in the background while the loading view is shown. Execute refuses a
 * scene already listed in the shared Constants.CURRENTLY_IN_LOADING; otherwise it shows the
 * loading view, starts the coroutine and retains the command. The coroutine reports progress each
 * frame, removes the scene from the list, hides the loading view and releases the command.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using strange.extensions.command.impl;
using strange.extensions.context.api;
using torverix.common;

using UnityEngine;
using UnityEngine.SceneManagement;


namespace torverix.cross.controllers
{
public class LoadSceneCommand : Command
    {
        [Inject]
        public string sceneName { get; set; }

        [Inject]
        public IRoutineRunner routineRunner{get;set;}

        
        [Inject]
        public SetLoadingViewSignal setLoadingSignal { get; set; }

        [Inject]
        public RemoveLoadingViewSignal removeLoadingViewSignal { get; set; }


        [Inject]
        public UpdateLoadingViewSignal updateLoadingViewSignal { get; set; }

        
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }
		

        public override void Execute()
        {
            Debug.Log("Load scene : "+sceneName);
            // Guards against concurrent loads of the same name. The early return skips Retain, so
            // the command ends at once.
            if(Constants.CURRENTLY_IN_LOADING.Contains(sceneName))
            {
                Debug.Log("The scene is already in loading : "+sceneName);
                return;
            }
            setLoadingSignal.Dispatch();
            routineRunner.StartCoroutine(LoadContext(sceneName));
            // Retain keeps the command alive after Execute returns, until the Release at the end
            // of the coroutine.
            Retain();
        }
		
		
		private IEnumerator LoadContext(string sceneNameCopy)
		{
            // Added inside the coroutine, but StartCoroutine runs the body up to its first yield
            // right away, so the name is listed before Execute returns.
            Constants.CURRENTLY_IN_LOADING.Add(sceneNameCopy);
            //Load the scene asynchronously (in background)
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneNameCopy, LoadSceneMode.Additive);

            //Put up to date the progress bar with the async progress
            while (!async.isDone) {
                // Progress is the AsyncOperation's value from 0 to 1, sent with the fixed status
                // text "Status" to UpdateLoadingCommand.
                updateLoadingViewSignal.Dispatch("Status", async.progress);
                yield return null;
            }

            //Wait for the scene to be loaded
            yield return async;
            
            yield return new WaitForEndOfFrame();

            // Rebuilds the list without any entry equal to this name and swaps the static
            // reference.
            List<string> tmp = new List<string>();

            foreach (var s in Constants.CURRENTLY_IN_LOADING)
            {
                if (!s.Equals(sceneNameCopy))
                    tmp.Add(s);
            }
            Constants.CURRENTLY_IN_LOADING = tmp;


            Debug.Log("Remove loading scene : " + sceneNameCopy);

			// The loading view is removed even if another scene is still loading.
			removeLoadingViewSignal.Dispatch();
            Release();
            
		}
    }
}
