using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using torverix.common;
using torverix.cross.controllers;
using torverix.menu.config;


namespace torverix.menu.views
{
	/// <summary>
	/// Handle all Main Menu UI views and inputs.
	/// Each panel manage it own inputs and views
	/// </summary>
	public class HomeView : View 
	{
		internal enum ButtonClicked 
		{
			PLAY,
			SOUND
		}

		/// <summary>
		/// Keys of selectableItems, in navigation order. UP goes 0, 1, 2, 3, then back to 0, and
		/// DOWN goes the other way.
		/// </summary>
		private const int PLAY_BUTTON = 0;
		private const int NAME_INPUT = 1;
		private const int INFOS_BUTTON = 2;
		private const int OPTIONS_BUTTON = 3;
		/// <summary>
		/// Shown in place of an empty stored name. Because it is not blank, Play sends it as the
		/// name unless the player edits it.
		/// </summary>
		private const string DEFAULT_NAME = "your name";

		public Button playButton;
		public Button infosButton;
		public Button optionsButton;
		public Button networkButton;
		public InputField nameInputField;
		public Animator nameInputAnimator;
		public GameObject checkInternetGO;

		// panel are hidden if another View if shown
		private bool isHide = false;
		/// <summary>
		/// Always kept within 0..selectableItems.Count-1 by ChangeMenuUp and ChangeMenuDown.
		/// </summary>
		private int currentSelected;

		// cars go and back on a single road close to the menu
		public Transform[] spawnsForCars;
		/// <summary>
		/// Unix time in milliseconds, compared with DELAY_FOR_CAR_SPAWN.
		/// </summary>
		private long lastSpawn;
		private bool isEditing;

		// emit signal when a button is pressed
		internal Signal<ButtonClicked, string> OnButtonClicked = new Signal<ButtonClicked, string>();

		// lock during cross fading on selected items
		private bool available = true;
		// menu items in background (cars) wait this delay before spawning another car
		private int DELAY_FOR_CAR_SPAWN = 2000;
		// menu items available on Main Menu
		private readonly Dictionary<int, GameObject> selectableItems = new Dictionary<int, GameObject>();

		// handle to a car will be spawn on main menu
		internal readonly Signal<Vector3> spawnCarSignal = new Signal<Vector3>();
		// handle app paused (android, iOS, windows phone)
		internal readonly Signal<bool> onApplicationPaused = new Signal<bool>();



		/// <summary>
		/// Called once per view instance
		/// Get value from stored settings
		/// Set menu items navigation by code
		/// </summary>
		protected override void Start () 
		{
			base.Start ();

			networkButton.gameObject.SetActive(false);

			selectableItems [PLAY_BUTTON] = playButton.gameObject;
			selectableItems [NAME_INPUT] = nameInputField.gameObject; 
			selectableItems [INFOS_BUTTON] = infosButton.gameObject; 
			selectableItems [OPTIONS_BUTTON] = optionsButton.gameObject;

			EventSystem.current.SetSelectedGameObject(selectableItems[PLAY_BUTTON], null);
            
            playButton.onClick.AddListener(OnButtonPlayPressed);
			nameInputField.onEndEdit.AddListener (OnEndEditName);
		}


		protected override void OnDestroy()
		{
			playButton.onClick.RemoveAllListeners();
			base.OnDestroy();
		}


		/// <summary>
		/// Spawn cars if the delay exceed
		/// Fix selection on each menu change
		/// </summary>
		private void Update()
		{
			// Runs before the isHide check, so cars keep spawning while another panel covers the
			// menu.
			if (Timing.GetCurrentUnixTimestampMillis() - lastSpawn > DELAY_FOR_CAR_SPAWN)
			{
				// Random.Range on ints excludes the max, so -300..1799 is subtracted. The next gap
				// is 2000 minus that value, from 201 ms up to 2300 ms.
				lastSpawn = Timing.GetCurrentUnixTimestampMillis () - UnityEngine.Random.Range(-300, 1800);

				// send a signal to the Mediator for dispatching instantiation request
				spawnCarSignal.Dispatch(spawnsForCars[UnityEngine.Random.Range(0, spawnsForCars.Length)].position);
			}

			if (isHide) {
				return;
			}

			// hack to always highlight the active selected item
			if (Constants.IS_TV) {
				EventSystem.current.SetSelectedGameObject (selectableItems [currentSelected], null);
			}
		}


		/// <summary>
		/// Send play signal : check player name length or empty
		/// </summary>
		private void OnButtonPlayPressed()
		{
			string pName = nameInputField.text.Trim ();
			// The check uses the trimmed text, but the untrimmed field text is what gets
			// dispatched.
			if (pName.Equals (string.Empty) || pName.Length > MenuConfig.MAX_NAME_LENGTH) {
				// The animator must define a "SetError" trigger.
				nameInputAnimator.SetTrigger ("SetError");
			} else {
				OnButtonClicked.Dispatch (ButtonClicked.PLAY, nameInputField.text);
			}
		}


		/// <summary>
		/// Handle keyboard keys and joystick buttons presses
		/// </summary>
		/// <param name="keyEvent">Key event id</param>
		/// <param name="state">Event state</param>
		internal void OnButtonPressed(int keyEvent, bool state)
		{
			if (isHide) {
				return;
			}

			if (keyEvent == InputEvents.MENU) {
				// Quits on both press and release of MENU, whatever item is selected.
				Application.Quit();
			}

			// if user select name field, pressing jump button (ENTER on PC) put focus on the field
			if (keyEvent == InputEvents.JUMP && state && currentSelected == NAME_INPUT) {
				nameInputField.Select ();
				// Locks axis navigation while typing. OnEndEditName unlocks it.
				available = false;
				isEditing = true;
			}
		}


		/// <summary>
		/// Set name from last game played
		/// </summary>
		/// <param name="name">Player name</param>
		internal void SetDefaultPlayerName(string name)
		{
			// name must not be null, because calling Equals on null throws NullReferenceException.
			if (name.Equals (string.Empty)) {
				nameInputField.text = DEFAULT_NAME;
			} else {
				nameInputField.text = name;
			}
		}


		/// <summary>
		/// Handles inputs axis changes : change menu item selected
		/// Fire a max press event every quarter of seconds
		/// </summary>
		/// <param name="input">Menu input item</param>
		internal bool ChangeSelectionItem(int input)
		{
			// Editing blocks navigation, so arrow keys move the caret, not the menu selection.
			if (!available || isHide || isEditing) {
				return false;
			}
			// Locked before moving, and unlocked 0.35 s later by SetMenuAvailable. Other inputs
			// unlock at once but still return true, so the mediator plays the focus sound.
			available = false;

			if (input == InputEvents.UP) {
				ChangeMenuUp();
			} else if (input == InputEvents.DOWN) {
				ChangeMenuDown();
			} else {
				available = true;
			}

			// On Android TV, reaching the name field enters editing straight away, which blocks
			// further axis moves until the edit ends.
			if (Constants.IS_ANDROID_TV && currentSelected == NAME_INPUT) {
				isEditing = true;
			}

			return true;
		}


		/// <summary>
		/// Put focus on menu below
		/// </summary>
		private void ChangeMenuDown()
		{
			// From 0 this wraps to Count-1, which is 3 with four items.
			currentSelected--;

			if (currentSelected < 0) {
				currentSelected = selectableItems.Count - 1;
			}

			StartCoroutine(SetMenuAvailable());
		}


		/// <summary>
		/// Put focus on menu above
		/// </summary>
		private void ChangeMenuUp()
		{
			currentSelected++;
			// With four items, 3 + 1 = 4 and 4 % 4 = 0.
			currentSelected %= selectableItems.Count;

			StartCoroutine(SetMenuAvailable());
		}


		/// <summary>
		/// Wait a little delay then change menu again : prevent user do too many friend presses
		/// </summary>
		IEnumerator SetMenuAvailable()
		{
			yield return new WaitForSeconds(0.35f);
			available = true;
		}


		/// <summary>
		/// Handle Editing end on the name field
		/// Allow player to put focus away from the name field
		/// </summary>
		/// <param name="value">Name typed</param>
		private void OnEndEditName(string value)
		{
			// Every end of edit sends the selection back to Play, index 0, and unlocks navigation.
			available = true;
			isEditing = false;
			currentSelected = 0;
		}


		/// <summary>
		/// Start editing
		/// </summary>
		/// <param name="evt">Nothing usefull</param>
		private void OnStartEditing(PointerEventData evt)
		{
			isEditing = true;
		}
            

		/// <summary>
		/// Hide menu
		/// </summary>
		public void Hide()
		{
			isHide = true;
			// Also locks navigation. Show restores it only after the 0.35 s delay.
			available = false;
		}


		/// <summary>
		/// Show menu
		/// </summary>
		public void Show()
		{
			// Navigation stays locked for 0.35 s after showing, even though isHide clears at once.
			available = false;
			StartCoroutine(SetMenuAvailable());
			isHide = false;
		}


		/// <summary>
		/// Lock / unlock the play button because of network status
		/// </summary>
		/// <param name="isAvailable">Can we play on this device : depends on network status</param>
		public void SetInternetAvailable(bool isAvailable)
		{
			// The warning is visible exactly when Play is disabled.
			checkInternetGO.SetActive(!isAvailable);

			playButton.interactable = isAvailable;
		}


		/// <summary>
		/// Signal Receptor: AppPaused (OS)
		/// </summary>
		/// <param name="pauseStatus"></param>
		private void OnApplicationPause(bool pauseStatus)
		{
			// Unity calls this on pause and on resume. The mediator forwards it as
			// AppPausedSignal.
			onApplicationPaused.Dispatch(pauseStatus);
		}
	}
}
