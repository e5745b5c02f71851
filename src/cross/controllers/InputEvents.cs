/*
 * Names input buttons as single-bit int masks that can be OR-combined and tested.
 */
namespace torverix.cross.controllers
{
	public static class InputEvents {
		public static int 
			NULL = 1, RIGHT = 2, LEFT = 4, UP = 8, DOWN = 32,
			JUMP = 128, CROUCH = 2048, RUN = 8192, WALK = 131072,
			ACTION_0 = 524288, 
			ACTION_1 = 8388608, 
			MENU = 1<<29,
			CANCEL = 1<<31;

		public static bool Contains (int layer, int isContained){
			// Is true when any bit is shared, for example (RIGHT|JUMP) & JUMP = 130 & 128 = 128.
			return (layer & isContained) != 0;
		}

	}
}
