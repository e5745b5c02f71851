/*
 * Static helpers for pointing at world targets from a screen-space UI, working in canvas units
 * with the origin at the canvas centre. ScreenPosition maps a world transform into those units.
 * IsOutOfScreen tests such a position against the canvas edges and whether the target is behind
 * the camera. IndicatorPosition pins an off-screen position to the border, and IndicatorRotation
 * turns an indicator to face it.
 */
using UnityEngine;

namespace torverix.common {
	public static class CanvasTools  {
		public static bool IsOutOfScreen(Camera cam,RectTransform canvasRect, Vector3 position, Vector3 targetPosition) {
			return ( (position.x >= canvasRect.sizeDelta.x / 2) || (position.x <= -canvasRect.sizeDelta.x / 2) 
				|| (position.y >= canvasRect.sizeDelta.y / 2) || (position.y <= -canvasRect.sizeDelta.y / 2)
				|| (cam.transform.InverseTransformPoint(targetPosition).z <= 0));
		}

		public static Vector2 ScreenPosition(Camera cam,RectTransform canvasRect, Transform target) {
			Vector3 screenPosition = cam.WorldToViewportPoint(target.position);
			// A target behind the camera gets a negative viewport z; negating all three components
			// makes z positive before the centring below.
			if (screenPosition.z < 0 ) {
				screenPosition *= -1;
			}
			// Shifts viewport 0..1 to -0.5..0.5 and scales by canvas size. For example, viewport x
			// 1 on an 800-wide canvas gives 400, the right edge.
			screenPosition = new Vector2((screenPosition.x - 0.5f) * canvasRect.sizeDelta.x, (screenPosition.y - 0.5f) * canvasRect.sizeDelta.y);

			return screenPosition;
		}
			

		public static Vector2 IndicatorPosition(RectTransform canvasRect, Vector2 screenPosition, float margin = 0f) {
			// The larger of the two ratios is used for both axes, so the point slides along its
			// direction onto the border. For example, on an 800x600 canvas, (800,150) gives ratios
			// 2 and 0.5, so the result is (400,75).
			float distX = Mathf.Abs(screenPosition.x / (canvasRect.sizeDelta.x / 2));
			float distY = Mathf.Abs(screenPosition.y / (canvasRect.sizeDelta.y / 2));
			if (distX < distY) { 
				distX = distY; 
			}
			int signX = screenPosition.x > 0 ? 1 : -1;
			int signY = screenPosition.y > 0 ? 1 : -1;
			
			// The margin is added per axis, away from the centre on the axis's sign.
			screenPosition = new Vector2(screenPosition.x / distX + margin * signX, screenPosition.y / distX + margin *signY);

			return screenPosition;
		}

		public static Quaternion IndicatorRotation(Vector2 screenPosition) {
			Vector2 screenVector = screenPosition.normalized;
			// Subtracting 90 degrees makes an indicator that points up at rest face the position.
			// For example, (1,0) gives -90.
			float angle = Mathf.Atan2(screenVector.y,screenVector.x) * Mathf.Rad2Deg - 90f;

            return Quaternion.Euler(0,0,angle);
		}
	}
}
