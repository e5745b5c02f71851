/*
 * Scene name of the loading screen and the injection name its LoadingView is bound under.
 */
using UnityEngine;

namespace torverix.cross.config
{
    public class LoadingDatas
    {
        public const string LOADING_SCENE_NAME = "loading";
        public const string LOADING_SCENE = "LoadingSceneInjectionName";
    }
}
