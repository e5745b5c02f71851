/*
 * Provides touch steering through either a knob or two buttons. Both inputs only set the leftDown
 * and rightDown flags, and Update turns the held flag into one OnButtonPressed dispatch per frame.
 * On TV builds the object is deactivated in Start.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using torverix.common;


namespace torverix.game.views {
	public class MobileControllerView : View {

		internal readonly Signal<ButtonAction> OnButtonPressed = new Signal<ButtonAction>();

        public Button left;
        public Button right;
        
        public KnobControl knob;

        public GameObject knobContainer;
        public GameObject buttonContainer;

        bool leftDown = false;
        bool rightDown = false;

        internal enum ButtonAction {
            LEFT, RIGHT
        }
        
        protected override void Start() {
            base.Start();

            if (Constants.IS_TV) {
                gameObject.SetActive(false);
            }

			knob.OnKnobChanged.AddListener(OnKnobChanged);

			knob.deadZone = 0f;
        }

        protected override void OnDestroy() {
            leftDown = false;
            rightDown = false;
            knob.OnKnobChanged.RemoveListener(OnKnobChanged);
            base.OnDestroy();
        }

        protected void Update() {
            if (leftDown) {
                // Left wins when both flags are set, which the buttons can cause but the knob
                // cannot.
                OnButtonPressed.Dispatch(ButtonAction.LEFT);
            } else if (rightDown) {
                OnButtonPressed.Dispatch(ButtonAction.RIGHT);
            }
        }

        private void OnKnobChanged(Vector2 values) {
            // A knob x beyond 0.2 either way picks that side and clears the other: 0.5 means
            // right, -0.3 means left and 0.1 means neither.
            if (values.x > 0.2f) {
                rightDown = true;
                leftDown = false;
            } else if (values.x < -0.2f) {
                rightDown = false;
                leftDown = true;
            } else {
                rightDown = false;
                leftDown = false;
            }
        }

        internal void SetTypeController(int type) {
            // Any positive type shows the buttons; 0 or a negative value shows the knob.
            if (type > 0) {
                knobContainer.SetActive(false);
                buttonContainer.SetActive(true);
            } else {
                knobContainer.SetActive(true);
                buttonContainer.SetActive(false);
            }
        }

        public void OnPressed(int direction) {
            // Only -1 for left and 1 for right are recognised; other values are ignored.
            if (direction == -1) {
                leftDown = true;
            } else if (direction == 1) {
                rightDown = true;
            }
        }

        public void OnRelease(int direction) {
            // Releasing one side leaves the other side's flag as it was.
            if (direction == -1) {
                leftDown = false;
            } else if (direction == 1) {
                rightDown = false;
            }
        }

    }
}
