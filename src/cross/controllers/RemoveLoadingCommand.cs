/*
 * Removes the loading screen. It destroys the LoadingView bound under LoadingDatas.LOADING_SCENE
 * and unbinds it, then destroys every object tagged LoadingView.
 */
using System;
using UnityEngine;
using torverix.cross.views;

namespace torverix.cross.controllers
{
    class RemoveLoadingCommand : strange.extensions.command.impl.Command
    {
        public override void Execute()
        {
            try
            {
                LoadingView lv = (LoadingView)injectionBinder.GetInstance(typeof(LoadingView), config.LoadingDatas.LOADING_SCENE);
                UnityEngine.Object.Destroy(lv.gameObject);
                injectionBinder.Unbind<LoadingView>(config.LoadingDatas.LOADING_SCENE);
            }
            catch (System.Exception)
            {
                // Any failure, such as having no bound view, is only logged, and the tag sweep
                // below still runs.
                Debug.Log("Loading view not found, delete ignored");
            }

            foreach(GameObject go in GameObject.FindGameObjectsWithTag("LoadingView"))
            {
                UnityEngine.Object.Destroy(go);
            }
        }
    }
}
