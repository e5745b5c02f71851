using strange.extensions.command.impl;
using torverix.cross.config;
using torverix.cross.models;

namespace torverix.cross.controllers
{
	/// <summary>
	/// Mutes the sound while the app is paused; on resume the sound option decides.
	/// </summary>
	class AppPausedCommand : Command{
		[Inject]
		public bool paused{get;set;}
		[Inject]
		public IOptionsModel optionModel{get;set;}
		[Inject]
		public MuteSoundSignal muteSoundSignal{get;set;}

		public override void Execute(){
			muteSoundSignal.Dispatch(paused || !optionModel.Sound);
		}
	}
}
