using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace torverix.cross.views
{
	/// <summary>
	/// Plays clips through AudioSources on its GameObject: one source per clip playing, added as
	/// needed and reused once stopped.
	/// </summary>
	public class SoundManagerView : View
	{
		private readonly List<AudioSource> sources = new List<AudioSource>();
		private bool muted;

		public void Play(AudioClip clip, bool loop)
		{
			AudioSource source = sources.Find(s => s.clip == clip) ?? sources.Find(s => !s.isPlaying);
			if (source == null)
			{
				source = gameObject.AddComponent<AudioSource>();
				sources.Add(source);
			}
			source.clip = clip;
			source.loop = loop;
			source.mute = muted;
			source.Play();
		}

		public void Stop(AudioClip clip)
		{
			foreach (AudioSource source in sources)
			{
				if (source.clip == clip) source.Stop();
			}
		}

		public void StopAll()
		{
			foreach (AudioSource source in sources)
			{
				source.Stop();
			}
		}

		/// <summary>
		/// Also applies to the sources added later.
		/// </summary>
		public void Mute(bool mute)
		{
			muted = mute;
			foreach (AudioSource source in sources)
			{
				source.mute = mute;
			}
		}
	}
}
