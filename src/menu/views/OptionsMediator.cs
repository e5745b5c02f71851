using UnityEngine;
using strange.extensions.mediation.impl;
using torverix.common;
using torverix.cross.config;
using torverix.cross.models;
using torverix.menu.config;
using torverix.menu.views;


namespace torverix.menu.views
{
	/// <summary>
	/// Mediator for the Options panel : link views to context
	/// </summary>
	public class OptionsMediator : Mediator 
	{
		[Inject]
		public OptionsView view { get; set; }

		[Inject]
		public InputButtonSignal inputButtonSignal { get; set; }

		[Inject]
		public InputAxisSignal inputAxisSignal { get; set; }

		[Inject]
		public PlaySoundSignal playSoundSignal { get; set; }

		[Inject]
		public IOptionsModel optionModel { get; set; }

		[Inject]
		public SaveOptionsSignal saveOptionsSignal { get; set; }


		public override void OnRegister()
		{
			inputButtonSignal.AddListener (view.OnButtonPressed);
			inputAxisSignal.AddListener (OnAxisChanged);

			view.onOptionChanged.AddListener(UpdateOptions);

			// Sets the toggles from the saved model as soon as the panel registers.
			SetOptionsFromModel();
		}



		public override void OnRemove()
		{
			inputButtonSignal.RemoveListener(view.OnButtonPressed);
			inputAxisSignal.RemoveListener(OnAxisChanged);

			view.onOptionChanged.RemoveListener(UpdateOptions);
		}


		private void OnAxisChanged(int input, float strength)
		{
			if (strength > 0.2f || strength < -0.2f)
			{
				if (view.ChangeSelectionItem(input)) {
					playSoundSignal.Dispatch(CrossSounds.MENU_CHANGE_FOCUS, false);
				}
			}
		}


		/// <summary>
		/// Configure interface on back panel show
		/// </summary>
		private void SetOptionsFromModel()
		{
			view.controlMode.SetCurrentState (optionModel.ControlMode);
			// Toggles hold int states. A true bool is 1 and false is 0.
			view.controlPosition.SetCurrentState(optionModel.InvertControls ? 1 : 0);
			view.sound.SetCurrentState (optionModel.Sound ? 1 : 0);
		}


		/// <summary>
		/// Update view and model
		/// </summary>
		/// <param name="option">Which option has changes</param>
		private void UpdateOptions(OptionsView.AvailableOption option)
		{
			// Update model from views
			optionModel.ControlMode = view.controlMode.GetCurrentState ();
			// Any state other than 1 is read back as false.
			optionModel.InvertControls = view.controlPosition.GetCurrentState () == 1;
			optionModel.Sound = view.sound.GetCurrentState () == 1;

			// Saves all three values whichever option changed. On TV the control toggles are never
			// changed here, so their stored values are written back as they are.
			saveOptionsSignal.Dispatch (optionModel);

			// Reconfigure views after : can be optimized but is ok
			SetOptionsFromModel();
		}
	}
}
