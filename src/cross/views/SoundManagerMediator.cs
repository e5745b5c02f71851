/*
 * Wires the four sound signals to the matching SoundManagerView methods when the mediator
 * registers, and unwires them on removal so a destroyed view stops getting calls.
 */
using strange.extensions.mediation.impl;
using torverix.cross.config;

namespace torverix.cross.views
{
	/// <summary>
	/// Mediator for the sound manager : link the sound signals to the view
	/// </summary>
	public class SoundManagerMediator : Mediator
	{
		[Inject]
		public SoundManagerView view { get; set; }
		[Inject]
		public PlaySoundSignal playSoundSignal { get; set; }
		[Inject]
		public StopSoundSignal stopSoundSignal { get; set; }
		[Inject]
		public StopAllSoundSignal stopAllSoundSignal { get; set; }
		[Inject]
		public MuteSoundSignal muteSoundSignal { get; set; }

		public override void OnRegister()
		{
			playSoundSignal.AddListener(view.Play);
			stopSoundSignal.AddListener(view.Stop);
			stopAllSoundSignal.AddListener(view.StopAll);
			muteSoundSignal.AddListener(view.Mute);
		}

		/// <summary>
		/// Removes the same method groups added in OnRegister; in C#, delegates built from the same
		/// method on the same view are equal, so each removal matches its addition.
		/// </summary>
		public override void OnRemove()
		{
			playSoundSignal.RemoveListener(view.Play);
			stopSoundSignal.RemoveListener(view.Stop);
			stopAllSoundSignal.RemoveListener(view.StopAll);
			muteSoundSignal.RemoveListener(view.Mute);
		}
	}
}
