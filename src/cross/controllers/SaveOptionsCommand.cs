using strange.extensions.command.impl;
using torverix.common;
using torverix.cross.config;
using torverix.cross.models;

namespace torverix.cross.controllers
{
	/// <summary>
	/// Writes the options to the data storage and mutes or unmutes the sound to match.
	/// </summary>
	class SaveOptionsCommand : Command{
		/// <summary>
		/// Storage keys, read back by LoadOptionsCommand.
		/// </summary>
		public const string INVERT_CONTROLS_KEY = "INVERT_CONTROLS_KEY";
		public const string CONTROL_MODE_KEY = "CONTROL_MODE_KEY";
		public const string SOUND_KEY = "SOUND_KEY";

		[Inject]
		public IOptionsModel optionModel{get;set;}
		[Inject]
		public IDataStorage storage{get;set;}
		[Inject]
		public MuteSoundSignal muteSoundSignal{get;set;}

		public override void Execute(){
			storage.set(INVERT_CONTROLS_KEY, optionModel.InvertControls);
			storage.set(CONTROL_MODE_KEY, optionModel.ControlMode);
			storage.set(SOUND_KEY, optionModel.Sound);
			muteSoundSignal.Dispatch(!optionModel.Sound);
		}
	}
}
