/*
 * Polls gamepad axes and buttons each frame in a coroutine and dispatches input signals, with the
 * arrow keys and Escape as keyboard fallbacks. Axis values beyond the dead zone go out with their
 * sign. Jump sends true on press and false on release, and Escape sends MENU on key down. Stop
 * ends the loop at its next check.
 */
using UnityEngine;
using System.Collections;
using torverix.common;
using torverix.cross.config;

namespace torverix.cross.controllers{

	
	class GamepadInput : IInput
	{
		private bool activated = true;
		[Inject]
		public InputButtonSignal inputButtonSignal{get;set;}
		[Inject]
		public InputAxisSignal inputAxisSignal{get;set;}
		[Inject]
		public IRoutineRunner routineRunner{get;set;}

		private const float SENSIBILITY = 0.05f;
		
		[PostConstruct]
		public void Init()
		{
			Debug.Log("Init gamepad input controller");
			Listen();
		}
		
		public void Stop()
		{
			activated = false;
		}
		
		
		public void Listen()
		{
			routineRunner.StartCoroutine(Update());
		}

		IEnumerator Update()
		{
			while (activated)
			{
				// The arrow keys are read only when the axis is exactly 0, so a held stick wins
				// over the keys.
				if (Input.GetAxis("Horizontal") != 0) {
					
					float value = Input.GetAxis("Horizontal");
					// A value that is between -0.05 and 0.05 but not 0, such as 0.02, sends
					// nothing and also skips the arrow keys.
					if(value > SENSIBILITY){
					inputAxisSignal.Dispatch(InputEvents.RIGHT, value);}
					else if(value < -SENSIBILITY){
					inputAxisSignal.Dispatch(InputEvents.LEFT, value);}
						
				} else if(Input.GetKey(KeyCode.LeftArrow)){
					// Key values follow the axis signs: LEFT sends -1 and RIGHT sends 1 here, and
					// below UP sends 1 and DOWN sends -1.
					inputAxisSignal.Dispatch(InputEvents.LEFT, -1f);
				}else if(Input.GetKey(KeyCode.RightArrow)){
					inputAxisSignal.Dispatch(InputEvents.RIGHT, 1f);
				}
				
				
				if (Input.GetAxis("Vertical") != 0) {
					
					float value = Input.GetAxis("Vertical");
					if(value > SENSIBILITY){
						inputAxisSignal.Dispatch(InputEvents.UP, value);}
						else if(value < -SENSIBILITY){
						inputAxisSignal.Dispatch(InputEvents.DOWN, value);}
						}else if(Input.GetKey(KeyCode.UpArrow)){
						inputAxisSignal.Dispatch(InputEvents.UP, 1f);
					}else if(Input.GetKey(KeyCode.DownArrow)){
					inputAxisSignal.Dispatch(InputEvents.DOWN, -1f);
				}
					if(Input.GetKeyDown(KeyCode.Escape)){
					inputButtonSignal.Dispatch(InputEvents.MENU, true);
				}
					
					if(Input.GetButtonDown("Jump")){
						inputButtonSignal.Dispatch(InputEvents.JUMP, true);
						
					} else if(Input.GetButtonUp("Jump")){
						inputButtonSignal.Dispatch(InputEvents.JUMP, false);
				}

				yield return null;
			}

		}

	}

}
