/*
 * A UI thumbstick whose knob is clamped to a circle inside its zone. OnDrag adds each pointer
 * delta to the knob's local position through SetKnobTo, which clamps it and dispatches the
 * normalized Delta. While not dragging, Update eases the knob back to the centre. Press and
 * release events from MobileButton components become OnClicked when they happen close together.
 * Start must run before Delta or SetKnobTo, since it sets _knob and _radius.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;

namespace torverix.common {
	[RequireComponent(typeof(MobileButton))]
	public class KnobControl : MonoBehaviour, IDragHandler, IEndDragHandler {
		public enum KnobAxes : int
		{
			Both = 0,
			Horizontal = 1,
			Vertical = 2
		}

		public float deadZone = 0.01f;
		public RectTransform parentZone;
		public KnobAxes knobAxes = KnobAxes.Both;

		/// <summary>
		/// Signal dispatched when the knob changed.Content is the delta of its movement.
		/// </summary>
		public Signal<Vector2> OnKnobChanged = new Signal<Vector2>();

		/// <summary>
		/// Will be dispatched when the user aborts the drag.
		/// </summary>
		public Signal<Vector2> OnKnobEndDrag = new Signal<Vector2>();

		[Header("Button")]
		public bool activateClick = true;
		public bool zoneIncluded = true;
		public float maxClickDelay = 0.16f;

		/// <summary>
		/// Is fired when the knob has been clicked (not dragged)
		/// </summary>
		public Signal OnClicked = new Signal();

		private Vector2 _knobSize = Vector2.zero;
		private RectTransform _knob;
		private Vector2 _zoneSize = new Vector2(100.0f, 100.0f);
		private float _radius = 0.0f;
		private bool isDragging;
		private MobileButton button;
		private float _mouseDownAt;

		/// <summary>
		/// Gets the delta of the first input.
		/// </summary>
		/// <value>The delta.</value>
		public Vector2 Delta {
			// Dividing by _radius gives a length from 0 at the centre to 1 at the rim.
			get { 
				Vector2 temp = _knob.localPosition;
				return temp / _radius;
			}
		}


		void Start()
		{
			_knob = this.GetComponent<RectTransform>();

			if (this.parentZone != null) {
				_zoneSize = new Vector2(this.parentZone.rect.width, this.parentZone.rect.height);
			}
			
			_knobSize = new Vector2(_knob.rect.width, _knob.rect.height);
			// Only widths are used. For example, the default zone of 100 with a 40-wide knob gives
			// a radius of 30.
			_radius = (_zoneSize.x - _knobSize.x) * 0.5f;
			button = this.gameObject.GetComponent<MobileButton>();
			if (activateClick) {
				button.OnButtonPressed.AddListener(OnMouseDown);
				button.OnButtonReleased.AddListener(OnMouseUp);

				// Only applies when a zone is assigned; the added MobileButton brings its required
				// Button and EventTrigger.
				if (zoneIncluded && parentZone != null) {
					// With parentZone set, presses on the zone count toward clicks too.
					MobileButton z = parentZone.gameObject.AddComponent<MobileButton>();
					z.OnButtonPressed.AddListener(OnMouseDown);
					z.OnButtonReleased.AddListener(OnMouseUp);
				}
			}
		}

		void Update()
		{
			if (!isDragging) {
				// Once both Delta components fall below deadZone, the knob stops moving and stays
				// slightly off centre.
				if (Mathf.Abs(Delta.x) >= deadZone || Mathf.Abs(Delta.y) >= deadZone) {
					// This is -localPosition times deltaTime*10, so at 60 fps about a sixth of the
					// offset is removed per frame.
					Vector2 tempV2 = Vector2.Lerp(Vector2.zero, -_knob.localPosition, Time.deltaTime * 10f);

					SetKnobTo(tempV2);
				}
			}
		}
	
		public void OnDrag(PointerEventData pointerData) {
			if (pointerData == null) {
				
				return;
			}

			this.isDragging = true;
			// Pointer deltas are added, not set, so the knob follows the drag relative to where it
			// already is.
			SetKnobTo(pointerData.delta);
		}

		public void OnEndDrag(PointerEventData eventData) {
			OnKnobEndDrag.Dispatch(Delta);
			this.isDragging = false;
		}


		private void SetKnobTo(Vector2 end) {
			Vector3 lp = _knob.localPosition;
			// Axes excluded by knobAxes keep their current value.
			if (knobAxes == KnobAxes.Vertical || knobAxes == KnobAxes.Both) {
				lp.y = lp.y + end.y;
			}
			if (knobAxes == KnobAxes.Horizontal || knobAxes == KnobAxes.Both) {
				lp.x = lp.x + end.x;
			}

			Vector2 result = lp;
			// Limits the knob to the circle. For example, (20,40) with radius 30 has length about
			// 44.7 and becomes about (13.4,26.8); z is kept.
			if (result.magnitude > _radius) {
				Vector2 temp = result.normalized * _radius;
				lp = new Vector3(temp.x, temp.y, lp.z);
			}

			_knob.localPosition = lp;
			OnKnobChanged.Dispatch(this.Delta);

		}

		private void KnobClicked()
		{
			if (!activateClick) {
				return;
			}
			OnClicked.Dispatch();
		}

		private void OnMouseUp() {
			if (!activateClick) {
				return;
			}
			// A release counts as a click only within maxClickDelay seconds of the last press.
			// Real time is used, so timeScale does not affect it.
			if (_mouseDownAt + maxClickDelay >= Time.realtimeSinceStartup) {
				KnobClicked();
			}
		}

		private void OnMouseDown() {
			if (!activateClick) {
				return;
			}
			_mouseDownAt = Time.realtimeSinceStartup;
		}
	}
}
