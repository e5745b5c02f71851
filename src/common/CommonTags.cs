/*
 * Shared string names used for lookups. The fields are static and not readonly, so any code can
 * reassign them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace torverix.common {
	public class CommonTags {
        public static string INDEPENDENT_TAG = "IndependentLaunch";

        public static string GAME_UI = "GameUI";

        public static string PLAYER = "Player";

        public CommonTags()
        {
        }
	}
}
