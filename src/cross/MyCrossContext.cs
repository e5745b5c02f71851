/*
 * Builds the shared cross context. It binds services, signals and models, wires signals to
 * commands and views to mediators, and then in postBindings adds the options model, the socket
 * network prefab and the main camera. StartContextSignal runs network creation, options loading
 * and startup in sequence, and startup then loads the start menu.
 */
using System;
using UnityEngine;

using torverix.cross.views;
using torverix.cross.controllers;
using torverix.cross.config;
using torverix.cross.models;

using torverix.common;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace torverix.cross
{
	public class MyCrossContext : SignalContext {
		
		public MyCrossContext(MonoBehaviour contextView)
        : base(contextView)
		{
        }
		
		protected override void mapBindings()
		{
			base.mapBindings();
			
			Debug.Log("Starting Cross Context...");

			// CrossContext makes these bindings visible to child contexts, so every context shares
			// one runner and one network.
			injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner> ().ToSingleton ().CrossContext ();
			injectionBinder.Bind<INetwork>().To<SocketIONetwork> ().ToSingleton ().CrossContext ();

			
			injectionBinder.Bind<SetLoadingViewSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<RemoveLoadingViewSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<UpdateLoadingViewSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<DestroyContextSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<LoadSceneSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<LoadContextSignal>().ToSingleton().CrossContext();
			
			injectionBinder.Bind<GameInputSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<InputButtonSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<InputAxisSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ICrossModel>().To<CrossModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlaySoundSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<StopAllSoundSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<StopSoundSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<MuteSoundSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<SaveOptionsSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AppPausedSignal>().ToSingleton().CrossContext();
			// With no ToSingleton or CrossContext here, each injection gets a new
			// CrossNetworkListener, and the binding is visible only in this context.
			injectionBinder.Bind<ICrossNetworkListener>().To<CrossNetworkListener>();
			
			
			injectionBinder.Bind<SyncWithServerTimeSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<SyncWithServerTerminatedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<IInput>().To<GamepadInput>().ToSingleton().CrossContext();

			//stores data
			injectionBinder.Bind<IDataStorage>().To<PlayerPrefsStorage>().CrossContext();

			commandBinder.Bind<LoadSceneSignal>().To<LoadSceneCommand>();
			commandBinder.Bind<LoadContextSignal>().To<LoadContextCommand>();
			
			commandBinder.Bind<SetLoadingViewSignal>().To<SetLoadingCommand>();
			commandBinder.Bind<RemoveLoadingViewSignal>().To<RemoveLoadingCommand>();
			commandBinder.Bind<UpdateLoadingViewSignal>().To<UpdateLoadingCommand>();
			
			// InSequence runs the three commands in order, each after the previous one completes,
			// so options are loaded before StartCrossContextCommand triggers the menu load.
			commandBinder.Bind<StartContextSignal>().To<CreateNetworkCommand>().To<LoadOptionsCommand>().To<StartCrossContextCommand>().InSequence();
			
			commandBinder.Bind<SaveOptionsSignal>().To<SaveOptionsCommand>();
			commandBinder.Bind<AppPausedSignal>().To<AppPausedCommand>();
			commandBinder.Bind<SyncWithServerTimeSignal>().To<SyncToServerTimeCommand>();


			mediationBinder.Bind<LoadingView>().To<LoadingMediator>();
			mediationBinder.Bind<SoundManagerView>().To<SoundManagerMediator>();
			
			// Marks this context as the first context, which postBindings checks before creating
			// the network prefab.
			firstContext = this;
		}
		
		protected override void postBindings(){
			IOptionsModel optionModel = new OptionsModel();
			// This value binding shares one concrete OptionsModel instance with every context.
			injectionBinder.Bind<IOptionsModel>().ToValue(optionModel).ToSingleton().CrossContext();
			// Only the first context instantiates the SocketNetwork prefab from Resources and
			// parents it under the context view.
			if(Context.firstContext == this){
				GameObject socketNetworkObj = UnityEngine.Object.Instantiate(Resources.Load("network/SocketNetwork", typeof(GameObject))) as GameObject;
				socketNetworkObj.GetComponent<Transform>().parent = ((GameObject)contextView).GetComponent<Transform>();
			}

			// Searches the context view and its children, and the first Camera found becomes the
			// main camera.
			Camera mainCamera = (contextView as GameObject).GetComponentInChildren<Camera>();
			// Startup stops here when the context view holds no camera.
			if(mainCamera == null) throw new System.Exception("CrossContext couldn't find the main camera");
			
			// These MAIN_CAMERA named bindings let commands such as LoadContextCommand inject the
			// camera object and reactivate it.
			injectionBinder.Bind<GameObject>().ToValue(mainCamera.gameObject).ToName(CommonElements.MAIN_CAMERA).CrossContext();
			injectionBinder.Bind<Camera>().ToValue(mainCamera).ToName(CommonElements.MAIN_CAMERA).CrossContext();
			base.postBindings();
		}


		
		public override void OnRemove(){
			base.OnRemove();
		}
	}


}
