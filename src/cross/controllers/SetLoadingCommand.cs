/*
 * Loads the loading scene additively in a coroutine, then finds its LoadingView and binds it under
 * LoadingDatas.LOADING_SCENE, where RemoveLoadingCommand and UpdateLoadingCommand look it up. The
 * command is retained until that binding is made.
 */
using System.Collections;
using System.Collections.Generic;

using torverix.cross.models;
using torverix.cross.views;
using torverix.cross.config;
using torverix.common;
using strange.extensions.command.impl;
using strange.extensions.context.api;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace torverix.cross.controllers
{
	class SetLoadingCommand : Command{
		
		private static bool isLoading = false;
		
		[Inject]
		public IRoutineRunner routineRunner{get;set;}
		
        [Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView{get;set;}
		
		
		public override void Execute(){ 
			routineRunner.StartCoroutine(LoadScene());
			Retain();
		}

		
		private IEnumerator LoadScene()
		{
			isLoading = true;
            //Load the scene asynchronously (in background)
            AsyncOperation async = SceneManager.LoadSceneAsync(LoadingDatas.LOADING_SCENE_NAME, LoadSceneMode.Additive);

            //Wait for the scene to be loaded
            yield return async;

            yield return new WaitForEndOfFrame();

            
            // FindObjectOfType returns the first active LoadingView found in any loaded scene.
            LoadingView lv = GameObject.FindObjectOfType<LoadingView>();
            // Until this binding exists, UpdateLoadingCommand's lookups fail and are ignored.
            injectionBinder.Bind<LoadingView>().ToValue(lv).ToName(config.LoadingDatas.LOADING_SCENE);
            

            yield return new WaitForEndOfFrame();
            

			isLoading = false;
            Release();
            
		}
		
	}
}
