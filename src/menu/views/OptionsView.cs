using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using torverix.common;
using torverix.cross.controllers;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;


namespace torverix.menu.views
{
	/// <summary>
	/// Manage Options Panel views and user's choices
	/// </summary>
	public class OptionsView : View 
	{
		internal enum AvailableOption 
		{
			SOUND,
			CONTROL_MODE,
			CONTROL_POSITION
		}

		public Button okButton;
		public ToggleButton sound;
		public ToggleButton controlMode;
		public ToggleButton controlPosition;
		/// <summary>
		/// Deactivated on TV, before selectableItems is built.
		/// </summary>
		public GameObject[] disableOnTV;

		/// <summary>
		/// The order sets navigation. Index 0 is always sound and the last index is always OK.
		/// </summary>
		private GameObject[] selectableItems;
		private int currentSelected;

		internal Signal<AvailableOption> onOptionChanged = new Signal<AvailableOption>();

		private bool available = true;
		private bool isHide = true;


		/// <summary>
		/// Called for each instance of this view
		/// </summary>
		protected override void Start()
		{
			base.Start();
		
			// Views are added in a precise order, they fill the selectableItems in an order too, take care on the right order
			if (Constants.IS_TV) {
				foreach (GameObject go in disableOnTV) {
					go.SetActive (false);
				}
				// On TV only sound and OK can be selected, and the control toggles get no
				// listeners, so only SOUND changes are dispatched.
				selectableItems = new GameObject[]{sound.gameObject, okButton.gameObject};
			} else {
				selectableItems = new GameObject[]{sound.gameObject, controlMode.gameObject, controlPosition.gameObject, okButton.gameObject};

				controlMode.onStateChanged.AddListener ((e) => 
					onOptionChanged.Dispatch (AvailableOption.CONTROL_MODE)
				);
				controlPosition.onStateChanged.AddListener ((e) => 
					onOptionChanged.Dispatch (AvailableOption.CONTROL_POSITION)
				);
			}

			sound.onStateChanged.AddListener ((e) => 
				onOptionChanged.Dispatch (AvailableOption.SOUND)
			);
		}


		private void Update()
		{
			if (isHide) {
				return;
			}

			// On TV, reselects the current item every frame so it stays highlighted.
			if (Constants.IS_TV) {
				EventSystem.current.SetSelectedGameObject (selectableItems [currentSelected], null);
			}
		}


		/// <summary>
		/// Hide panel
		/// </summary>
		public void Hide()
		{
			isHide = true;
			this.gameObject.SetActive(false);
		}


		/// <summary>
		/// Show panel
		/// </summary>
		public void Show()
		{
			this.gameObject.SetActive(true);
			isHide = false;

			// Each Show resets the selection to sound and unlocks navigation at once, with no
			// delay.
			currentSelected = 0;
			available = true;
		}


		/// <summary>
		/// Redispatch all keyboard and joystick keys / buttons press
		/// </summary>
		/// <param name="keyEvent">Event identifier</param>
		/// <param name="state">Event state</param>
		internal void OnButtonPressed(int keyEvent, bool state)
		{
			if (isHide) {
				return;
			}

			if (keyEvent == InputEvents.JUMP && state) {
			}
		}


		/// <summary>
		/// Handle change menu item
		/// </summary>
		/// <param name="input">Menu item id to change</param>
		/// <returns>Always true, used to fire a joystick sound</returns>
		internal bool ChangeSelectionItem(int input)
		{
			// Returns false only while locked or hidden. Any other input returns true, so the
			// mediator plays a sound.
			if (!available || isHide) {
				return false;
			}
			available = false;

			if (input == InputEvents.UP) {
				ChangeMenuUp();
			} else if (input == InputEvents.DOWN) {
				ChangeMenuDown();
			} else {
				available = true;
			}

			return true;
		}


		/// <summary>
		/// Decrement menu items index and check valid range
		/// </summary>
		private void ChangeMenuUp()
		{
			// Here UP decrements, the reverse of HomeView. On TV, 0 wraps to 1.
			currentSelected--;

			if (currentSelected < 0) {
				currentSelected = selectableItems.Length - 1;
			}

			StartCoroutine(SetMenuAvailable());
		}


		/// <summary>
		/// Increment menu items index and check valid range
		/// </summary>
		private void ChangeMenuDown()
		{
			currentSelected++;
			// With four items, 3 wraps to 0. With two items on TV, 1 wraps to 0.
			currentSelected %= selectableItems.Length;

			StartCoroutine(SetMenuAvailable());
		}


		/// <summary>
		/// Wait fade settings and unlock menu items, prevent fast change
		/// </summary>
		private IEnumerator SetMenuAvailable()
		{
			yield return new WaitForSeconds(0.35f);
			available = true;
		}


		/// <summary>
		/// Click events on buttons make triggers. If trigger are called in update, the first call GOOD, but after this, the view is NOT hidden again
		/// The solution is to call the triggers or the button's click events in another frame
		/// So, use this coroutine and call your trigger in the callback section of it
		/// </summary>
		/// <param name="callback">Called after end of frame</param>
		/// <returns>Nothing</returns>
		IEnumerator WaitFor(System.Action callback)
		{
			// callback must not be null.
			yield return new WaitForEndOfFrame();
			callback.Invoke();
		}
	}
}
