using strange.extensions.command.impl;
using torverix.common;
using torverix.cross.config;
using torverix.cross.models;

namespace torverix.cross.controllers
{
	/// <summary>
	/// Fills the options model from the data storage and mutes the sound if it is off.
	/// </summary>
	class LoadOptionsCommand : Command{
		[Inject]
		public IOptionsModel optionModel{get;set;}
		[Inject]
		public IDataStorage storage{get;set;}
		[Inject]
		public MuteSoundSignal muteSoundSignal{get;set;}

		public override void Execute(){
			optionModel.InvertControls = storage.getBool(SaveOptionsCommand.INVERT_CONTROLS_KEY);
			optionModel.ControlMode = storage.getInt(SaveOptionsCommand.CONTROL_MODE_KEY);
			// Sound is on until the player turns it off.
			optionModel.Sound = storage.getBool(SaveOptionsCommand.SOUND_KEY, true);
			// Written by LoginResponseCommand after a successful login.
			optionModel.PlayerName = storage.getString("PLAYER_NAME_KEY");
			muteSoundSignal.Dispatch(!optionModel.Sound);
		}
	}
}
