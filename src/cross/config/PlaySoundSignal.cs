/*
 * Declares the sound, options, pause and server-time signals. The type arguments fix each
 * Dispatch's parameters, for example a clip plus a bool for PlaySoundSignal.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using torverix.cross.models;

namespace torverix.cross.config
{
    public class PlaySoundSignal : Signal<AudioClip, bool>  {}
	public class StopAllSoundSignal : Signal{}
	public class StopSoundSignal : Signal<AudioClip>{}
	public class SaveOptionsSignal : Signal<IOptionsModel>{}
	public class MuteSoundSignal : Signal<bool>{}
	public class AppPausedSignal : Signal<bool>{}
	public class SyncWithServerTimeSignal : Signal{}
	public class SyncWithServerTerminatedSignal : Signal{}
}
