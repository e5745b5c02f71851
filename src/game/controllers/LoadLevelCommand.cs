/*
 * Loads a level scene additively and turns it into the game level. Execute maps the level name to
 * a scene, unloads any current level, and starts a coroutine, retaining the command until that
 * coroutine ends. The coroutine finds the object tagged "Level", points its canvases at the game
 * camera, parents it under the context view, and binds it as LEVEL. It then creates and binds an
 * empty GAME_ENVIRONMENT child and dispatches GameStartSignal with the road and road objects. A
 * static flag makes requests that arrive during a load return with no effect.
 */
using UnityEngine;
using torverix.game.controllers;
using strange.extensions.command.impl;
using strange.extensions.command.api;
using strange.extensions.context.api;
using torverix.cross.views;
using System;
using System.Collections;
using torverix.common;
using UnityEngine.SceneManagement;
using torverix.cross.models;
using torverix.game.models;
using System.Collections.Generic;
using torverix.game.views;
using torverix.cross.utils;
using torverix.game.config;
using torverix.cross.config;
using torverix.cross.controllers;


namespace torverix.game.controllers
{
    class LoadLevelCommand : Command
    {
        /// <summary>
        /// Set by the coroutine from the start of the scene load until setup finishes; because it
        /// is static, it spans every instance of this command.
        /// </summary>
        static bool isLoadingALevel = false;

        [Inject]
        public IRoutineRunner routineRunner { get; set; }
        
        [Inject]
        public ILevelModel levelModel { get; set; }


        [Inject]
        public GameLevels.LevelName levelToLoad { get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject]
        public Road road { get; set; }

        [Inject]
        public GameObjectModel[] roadObjects { get; set; }

        [Inject]
        public GameStartSignal gameStartSignal { get; set; }

        [Inject(GameElements.GAME_CAMERA)]
        public Camera gameCamera { get; set; }

        public override void Execute()
        {
            Debug.Log("Loading Level : " + levelToLoad.ToString());
            // A request that arrives while another level is loading is dropped, not queued.
            if (isLoadingALevel)
            {
                return;
            }
            // The previous level is removed first, which clears its model entry and its LEVEL and
            // GAME_ENVIRONMENT bindings before new ones are made.
            if (levelModel.LevelName != GameLevels.LevelName.NONE)
            {
                //Unload previous level
                UnloadLevel();
            }

            string sceneName = GameLevels.GetLevelScene(levelToLoad);
            if (sceneName != null)
            {
                routineRunner.StartCoroutine(LoadLevelAsync(sceneName));
                // Retain keeps the command alive across the asynchronous load; Release is called
                // near the end of LoadLevelAsync.
                Retain();
            }
            else
            {
                // GetLevelScene returned null for this level name.
                throw new System.Exception("Level name not found");
            }
        }

        private IEnumerator LoadLevelAsync(string levelName)
        {
            isLoadingALevel = true;
            AsyncOperation async = SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive);
            // Yielding the AsyncOperation resumes the coroutine only once the scene load has
            // completed.
            yield return async;

            // The loaded scene must contain a GameObject tagged "Level"; without one the coroutine
            // throws.
            GameObject levelGO = GameObject.FindGameObjectWithTag("Level");
            if (levelGO == null)
            {
                throw new CommandException("The level tag hasn't been set in the level scene.", CommandExceptionType.NULL_BINDING);
            }

            var canvasViews = levelGO.GetComponentsInChildren<CanvasView>();
            foreach(var cvs in canvasViews)
            {
                cvs.SetCamera(gameCamera);
                cvs.authorizeChanges = false;
            }

            SetDatasFromLevel(levelGO);

            SetupGameEnvironment(levelGO);

            isLoadingALevel = false;

            // Waits for the end of the frame before releasing the command and starting the game.
            yield return new WaitForEndOfFrame();
            Release();
            gameStartSignal.Dispatch(road, roadObjects);

        }

        /// <summary>
        /// Puts the level under the context view at the origin with unit scale, deletes only the
        /// first direct child tagged INDEPENDENT_TAG, then records the level in the model and binds
        /// it as LEVEL.
        /// </summary>
        private void SetDatasFromLevel(GameObject levelGO)
        {
            Transform levelTf = levelGO.GetComponent<Transform>();
            levelTf.parent = contextView.GetComponent<Transform>();
            levelTf.position = Vector3.zero;
            levelTf.localScale = Vector3.one;

            foreach (Transform t in levelTf)
            {
                if (t.CompareTag(CommonTags.INDEPENDENT_TAG))
                {
                    UnityEngine.Object.Destroy(t.gameObject);
                    break;
                }
            }

            levelModel.LevelGameObject = levelGO;
            levelModel.LevelName = levelToLoad;
            injectionBinder.Bind<GameObject>().ToValue(levelGO).ToName(GameElements.LEVEL);
        }

        private void SetupGameEnvironment(GameObject levelGO)
        {
            // Named after the GAME_ENVIRONMENT key and parented under the level, so destroying the
            // level also destroys this object and everything AddNetworkObjectCommand placed in it.
            GameObject gameEnvironment = new GameObject(GameElements.GAME_ENVIRONMENT.ToString());
            Transform environmentTf = gameEnvironment.GetComponent<Transform>();
            environmentTf.localPosition = Vector3.zero;
            environmentTf.parent = levelGO.GetComponent<Transform>();

            injectionBinder.Bind<GameObject>().ToValue(gameEnvironment).ToName(GameElements.GAME_ENVIRONMENT);
        }

        private void SetupCameras()
        {
        }

        /// <summary>
        /// Destroys the level object, resets the model to NONE with no GameObject, and removes both
        /// named GameObject bindings.
        /// </summary>
        private void UnloadLevel()
        {
            try
            {
                if (levelModel.LevelGameObject != null)
                {
                    UnityEngine.Object.Destroy(levelModel.LevelGameObject);
                }
            }
            catch
            {
                throw new CommandException("The game environment has not been initialized but something is trying to remove it from the scene!", CommandExceptionType.NULL_BINDING);
            }

            Debug.Log("Destroy current level");
            UnityEngine.Object.Destroy(levelModel.LevelGameObject);
            levelModel.LevelName = GameLevels.LevelName.NONE;
            levelModel.LevelGameObject = null;
            injectionBinder.Unbind<GameObject>(GameElements.GAME_ENVIRONMENT);
            injectionBinder.Unbind<GameObject>(GameElements.LEVEL);
        }


    }
}
