/*
 * Switches between screen contexts. When not additive, it destroys every object tagged Context and
 * reactivates the cross camera. It then dispatches LoadSceneSignal with the scene for the
 * requested screen.
 */
using UnityEngine;

using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace torverix.cross.controllers
{
	class LoadContextCommand : Command{
		
		/// <summary>
		/// Scene names passed to LoadSceneCommand, which loads them additively.
		/// </summary>
		private static string GAME_CONTEXT_SCENE_NAME = "game";
		private static string MENU_CONTEXT_SCENE_NAME = "menu";


		
		[Inject]
		public torverix.common.CommonScreens contextToLoad{get;set;}
        [Inject]
        public bool additive { get; set; }
        [Inject]
        public torverix.common.LoadSceneSignal loadSceneSignal { get; set; }
		
		/// <summary>
		/// Injected from the MAIN_CAMERA binding made in MyCrossContext.postBindings.
		/// </summary>
		[Inject(torverix.common.CommonElements.MAIN_CAMERA)]
		public GameObject crossCamera{get;set;}


		public override void Execute(){ 
			Debug.Log("Load context : "+contextToLoad);
            // When additive is true, existing contexts and the camera state are left as they are.
            if(!additive)
            {
                GameObject[] list = GameObject.FindGameObjectsWithTag("Context");
                foreach (GameObject go in list)
                {
                    UnityEngine.Object.Destroy(go);
                }
                crossCamera.SetActive(true);
            }
			// Only GAME and START_MENU map to scenes; any other value clears contexts
			// without loading a new one.
			if(contextToLoad == torverix.common.CommonScreens.GAME){
                loadSceneSignal.Dispatch(GAME_CONTEXT_SCENE_NAME);
			} else if (contextToLoad == torverix.common.CommonScreens.START_MENU){
                loadSceneSignal.Dispatch(MENU_CONTEXT_SCENE_NAME);
            }
		}
	}
}
