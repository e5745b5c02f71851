/*
 * Turns a UI object's pointer events into parameterless Strange signals. In Start it appends three
 * EventTrigger entries, for pointer down, up and click, each dispatching its signal. Listeners
 * subscribe through the public signals, for example from KnobControl. Events before Start reach no
 * signal.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using strange.extensions.signal.impl;

namespace torverix.common {
	[RequireComponent(typeof(Button))]
	[RequireComponent(typeof(EventTrigger))]
	public class MobileButton : MonoBehaviour {
		public Signal OnButtonPressed = new Signal();
		public Signal OnButtonReleased = new Signal();
		public Signal OnButtonClicked = new Signal();
		private Button button;
		private EventTrigger eventTrigger;

		private void Start() {
			this.button = GetComponent<Button>();
            // A fallback that adds a Button if none is found.
            if (this.button == null) {
                this.button = gameObject.AddComponent<Button>();
            }
			this.eventTrigger = GetComponent<EventTrigger>();

			var onButtonDown = new EventTrigger.Entry();
			onButtonDown.eventID = EventTriggerType.PointerDown;
			onButtonDown.callback.AddListener((eventData) => {
				this.OnMouseDown(eventData); 
			});

			this.eventTrigger.triggers.Add(onButtonDown);

			var onButtonUp = new EventTrigger.Entry();
			onButtonUp.eventID = EventTriggerType.PointerUp;
			onButtonUp.callback.AddListener((eventData) => {
				this.OnMouseUp(eventData); 
			});

			this.eventTrigger.triggers.Add(onButtonUp);

			var onButtonClk = new EventTrigger.Entry();
			onButtonClk.eventID = EventTriggerType.PointerClick;
			onButtonClk.callback.AddListener((eventData) => {
				this.OnClick(eventData); 
			});

			this.eventTrigger.triggers.Add(onButtonClk);
		}

		private void OnClick(BaseEventData eventData) {
			OnButtonClicked.Dispatch();
		}

		private void OnMouseUp(BaseEventData eventData) {
			OnButtonReleased.Dispatch();
		}

		private void OnMouseDown(BaseEventData eventData) {
			OnButtonPressed.Dispatch();
		}

		/// <summary>
		/// Null until Start has run.
		/// </summary>
		public Button GetButton()
		{
			return button;
		}
	}
}
