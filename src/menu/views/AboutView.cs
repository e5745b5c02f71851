using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using torverix.cross.controllers;
using strange.extensions.mediation.impl;


namespace torverix.menu.views
{
    /// <summary>
    /// Manage the Infos Panel View
    /// </summary>
    public class AboutView : View
    {
        public Button okButton;

        /// <summary>
        /// Starts true, so button events are ignored until Show is called.
        /// </summary>
        private bool isHide = true;


        /// <summary>
        /// Called on each instance of view
        /// </summary>
        protected override void Start()
        {
            base.Start();
        }


        /// <summary>
        /// Hide panel
        /// </summary>
        public void Hide()
        {
            this.gameObject.SetActive(false);
            isHide = true;
        }


        /// <summary>
        /// Show panel
        /// </summary>
        public void Show()
        {
            this.gameObject.SetActive(true);
            isHide = false;

            // Gives the OK button focus so the panel can be closed with keyboard, joystick or
            // remote, without a pointer.
            EventSystem.current.SetSelectedGameObject(okButton.gameObject, null);
        }
            

        /// <summary>
        /// Redispatch all joystick and keyboard buttons pressed on menu
        /// </summary>
        /// <param name="keyEvent">Event identifier</param>
        /// <param name="state">Event state</param>
        internal void OnButtonPressed(int keyEvent, bool state)
        {
            // The menu panels share the input signals, so a hidden panel must drop every press.
            if (isHide) {
                return;
            }

            if (keyEvent == InputEvents.JUMP && state) {
            }
        }


        /// <summary>
        /// Click events on buttons make triggers. If trigger are called in update, the first call GOOD, but after this, the view is NOT hidden again
        /// The solution is to call the triggers or the button's click events in another frame
        /// So, use this coroutine and click the ok button after the end of frame
        /// </summary>
        /// <returns>Nothing</returns>
        IEnumerator WaitFor()
        {
            // Clicking after the end of frame moves the click out of the frame that received the
            // input.
            yield return new WaitForEndOfFrame();
            okButton.onClick.Invoke();
        }
    }
}
