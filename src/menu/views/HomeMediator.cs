/*
 * Connects the main menu view to the app's signals. Button and axis input go to the view, and a
 * play click dispatches a server login with the typed name plus a start sound. Spawn positions
 * from the view become car decoration requests, and OS pause changes are passed on app-wide.
 * OnRegister adds each listener and sets the stored player name in the view, and OnRemove detaches
 * the same six listeners.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using torverix.common;
using torverix.cross.config;
using torverix.cross.models;
using torverix.menu.config;
using torverix.menu.views;


/*
 * Handle all menu views : NOT THE GAME
 * IMPORTANT NOTE: Properties must be declared absolutely public à la c# for dependancy injection to work
 */
namespace torverix.menu.views
{
	/// <summary>
	/// Mediator for the Menu : link views to context
	/// </summary>
	public class HomeMediator : Mediator 
	{
		[Inject]
		public HomeView view { get; set; }

		[Inject]
		public InputButtonSignal inputButtonSignal { get; set; }

		[Inject]
		public InputAxisSignal inputAxisSignal { get; set; }

		[Inject]
		public PlayerLoggedSignal playerLoggedSignal { get; set; }

		[Inject]
		public LoginToServerSignal loginToServerSignal { get; set; }

		[Inject]
		public PlaySoundSignal playSoundSignal { get; set; }

		[Inject]
		public IOptionsModel optionsModel { get; set; }

		[Inject]
		public ChangeConnectionStatusSignal changeConnectionStatusSignal { get; set; }

		[Inject]
		public AppPausedSignal appPausedSignal { get; set; }

		[Inject]
		public CreateCarDecorationSignal createCarDecorationSignal { get; set; }


		public override void OnRegister()
		{
			view.OnButtonClicked.AddListener(OnButtonClicked);

			inputButtonSignal.AddListener (view.OnButtonPressed);
			inputAxisSignal.AddListener (OnAxisChanged);

			view.spawnCarSignal.AddListener(OnSpawnCar);

			changeConnectionStatusSignal.AddListener(view.SetInternetAvailable);
			view.SetDefaultPlayerName(optionsModel.PlayerName);

			// Handle app paused (OS)
			view.onApplicationPaused.AddListener(OnAppPaused);
		}



		/// <summary>
		/// Removes every listener that OnRegister added, so the signals keep no callbacks into a
		/// removed view.
		/// </summary>
		public override void OnRemove()
		{
			view.OnButtonClicked.RemoveListener(OnButtonClicked);

			inputButtonSignal.RemoveListener(view.OnButtonPressed);
			changeConnectionStatusSignal.RemoveListener(view.SetInternetAvailable);
			inputAxisSignal.RemoveListener(OnAxisChanged);

			view.spawnCarSignal.RemoveListener(OnSpawnCar);

			view.onApplicationPaused.RemoveListener(OnAppPaused);
		}


		private void OnAxisChanged(int input, float strength)
		{
			// Axis values between -0.2 and 0.2 count as a resting stick and are ignored: 0.15 does
			// nothing, while 0.5 or -0.5 tries to move the selection.
			if (strength > 0.2f || strength < -0.2f)
			{
				// The focus sound plays only when the view accepts the move; the view refuses
				// while it is locked, hidden or editing the name.
				if (view.ChangeSelectionItem(input)) {
					playSoundSignal.Dispatch(CrossSounds.MENU_CHANGE_FOCUS, false);
				}
			}
		}


		private void OnButtonClicked(HomeView.ButtonClicked btn, string data)
		{
			// SOUND clicks are ignored here; for PLAY, data is the name typed in the field and is
			// sent as the login.
			if (btn == HomeView.ButtonClicked.PLAY) {
				loginToServerSignal.Dispatch(data);
				playSoundSignal.Dispatch(CrossSounds.MENU_START_GAME, false);
			}
		}


		private void OnPlayerTryToLogin(bool status, string name, int idPlayer)
		{
			
		}


		/// <summary>
		/// Send a signal for instanciate a car in menu background
		/// </summary>
		private void OnSpawnCar(Vector3 pos)
		{
			createCarDecorationSignal.Dispatch(pos);
		}


		private void OnAppPaused(bool status)
		{
			appPausedSignal.Dispatch(status);
		}
	}
}
