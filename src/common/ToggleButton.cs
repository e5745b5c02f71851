using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using System;

namespace torverix.common {
    /// <summary>
    /// Toggle button behaviour to be used with Strange Framework for changing GUI settings
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ToggleButton : MonoBehaviour
    {
        /// <summary>
        /// Current state of the button
        /// </summary>
        public int currentState;

        /// <summary>
        /// A text object on which the current state will be displayed
        /// </summary>
        public Text displayText;

        /// <summary>
        /// A list of states which the button will iterate through
        /// </summary>
        public string[] states;

        /// <summary>
        /// Signal is dispatched, when the button is clicked and description changed
        /// </summary>
        public readonly Signal<int> onStateChanged = new Signal<int>();


        private Button btn;

        void Awake()
        {
            // Fails at load when displayText is unassigned, rather than on the first click.
            if (displayText == null)
                throw new Exception("The display text of this toggle button is not set : " + name);
            
            btn = GetComponent<Button>();
            // Clicks advance the state; onStateChanged fires only from Next and Previous.
            btn.onClick.AddListener(delegate { Next(); });
			
			// currentState must already index into states; an empty or shorter array throws here.
			displayText.text = states[currentState];
        }

        void OnDestroy() {
            // Drops listeners so subscribers are not kept referenced after the button is gone.
            onStateChanged.RemoveAllListeners();
        }

        public void Next()
        {
            // Wraps past the last state: with 3 states, 2 becomes 0.
            currentState = (currentState + 1) % states.Length;
            UpdateDisplay();
        }

        public void Previous()
        {
            // Wraps from 0 to the last index.
            currentState--;
            if (currentState < 0)
                currentState = states.Length - 1;
            UpdateDisplay();
        }

        /// <summary>
        /// Gets the current state.
        /// </summary>
        /// <returns>The current state.</returns>
        public int GetCurrentState()
        {
            return currentState;
        }

        /// <summary>
        /// Sets the current state.
        /// </summary>
        /// <param name="value">New current state</param>
        public void SetCurrentState(int value)
        {
            // No range check and no onStateChanged dispatch; callers must pass a valid index.
            currentState = value;
            displayText.text = states[currentState];
        }

        /// <summary>
        /// Sets the states.
        /// </summary>
        /// <param name="newStates">New states.</param>
        public void SetStates(string[] newStates)
        {
            // Neither refreshes the text nor adjusts currentState to the new length.
            states = newStates;
        }


		public Button GetButton ()
		{
			return btn;
		}

        /// <summary>
        /// Sets the text property of the assigned visualiser and dispatches the stateChanged signal.
        /// </summary>
        void UpdateDisplay()
        {
            displayText.text = states[currentState];
            onStateChanged.Dispatch(currentState);
        }
    }

}
