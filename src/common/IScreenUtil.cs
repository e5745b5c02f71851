/*
 * Defines screen anchor values and a contract for screen rects, checks for being inside the
 * camera, far-side moves, left-side positions and anchor positions.
 */
using UnityEngine;

namespace torverix.common
{
	public enum ScreenAnchor
	{
		LEFT, RIGHT, TOP, BOTTOM, CENTER_VERTICAL, CENTER_HORIZONTAL
	}

	public interface IScreenUtil
	{
		Rect GetScreenRect( float x, float y, float width, float height );
		bool IsInCamera( GameObject go );
		void TranslateToFarSide( GameObject go );
		Vector3 RandomPositionOnLeft();
		Vector3 GetAnchorPosition( ScreenAnchor horizontal, ScreenAnchor vertical );
	}
}
