/*
 * Holds the shared audio clips as static fields loaded from Resources. The static initializer
 * loads every clip the first time any field is touched. Because of the as cast, a missing or
 * non-audio asset leaves its field null.
 */
using UnityEngine;

namespace torverix.cross.config{
	public class CrossSounds{
			/// <summary>
			/// Paths are relative to a Resources folder and leave out the file extension.
			/// </summary>
			public static readonly AudioClip MENU_CHANGE_FOCUS   = Resources.Load ("sounds/menu_change_item") as AudioClip;
			public static readonly AudioClip MENU_MUSIC      = Resources.Load ("sounds/ambient") as AudioClip;
			public static readonly AudioClip MENU_START_GAME = Resources.Load ("sounds/UI_click") as AudioClip;
			
			
			/// <summary>
			/// Three separate car-passing clips, each loaded from its own resource path.
			/// </summary>
			public static readonly AudioClip CAR_PASSING_1 = Resources.Load ("sounds/cars_passing") as AudioClip;
			public static readonly AudioClip CAR_PASSING_2 = Resources.Load ("sounds/cars_passing2") as AudioClip;
			public static readonly AudioClip CAR_PASSING_3 = Resources.Load ("sounds/cars_passing3") as AudioClip;
			
			public static readonly AudioClip GAME_MUSIC = Resources.Load ("sounds/ingame_music") as AudioClip;
			
			public static readonly AudioClip ACCELERATION_UP_DOWN = Resources.Load ("sounds/acceleration_up_down") as AudioClip;
			public static readonly AudioClip CRASH_1 = Resources.Load ("sounds/crash_1") as AudioClip;
			
			
			public static readonly AudioClip PICK_BONUS = Resources.Load ("sounds/pick_bonus") as AudioClip;
			
			public static readonly AudioClip RACE_ROUND_DONE = Resources.Load ("sounds/round_done") as AudioClip;
	}
}
