/*
 * Polls the arrow keys, Space and Escape once per frame in a coroutine and dispatches input
 * signals. Every axis event carries 1, whatever the direction. Left and Up take priority over
 * Right and Down when both are held.
 */
using System.Collections;
using UnityEngine;
using torverix.common;
using torverix.cross.config;

namespace torverix.cross.controllers{
	class KeyboardInput : IInput{
		private bool activated = true;
		[Inject]
		public InputButtonSignal inputButtonSignal{get;set;}
		[Inject]
		public InputAxisSignal inputAxisSignal{get;set;}
		[Inject]
		public IRoutineRunner routineRunner{get;set;}
		
		[PostConstruct]
		public void Init()
		{
			Debug.Log("Init Keyboard input controller");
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
		

		IEnumerator Update(){
			
			while(activated){
				
				if(Input.GetKey(KeyCode.LeftArrow))
					inputAxisSignal.Dispatch(InputEvents.LEFT, 1f);
				else if(Input.GetKey(KeyCode.RightArrow))
					inputAxisSignal.Dispatch(InputEvents.RIGHT, 1f);
				
				
				if(Input.GetKey(KeyCode.UpArrow))
					inputAxisSignal.Dispatch(InputEvents.UP, 1f);
				else if(Input.GetKey(KeyCode.DownArrow))
					inputAxisSignal.Dispatch(InputEvents.DOWN, 1f);
				
				
				
				// Holding Space sends JUMP true every frame, so together with the block below the
				// press frame sends it twice.
				if(Input.GetKey(KeyCode.Space))
					inputButtonSignal.Dispatch(InputEvents.JUMP, true);
				// Escape sends MENU on every frame it is held, not only on the press.
				if(Input.GetKey(KeyCode.Escape))
					inputButtonSignal.Dispatch(InputEvents.MENU, true);
				

				if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown("space") ){
					inputButtonSignal.Dispatch(InputEvents.JUMP, true);
					
				} else if(Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp("space") ){
					// The JUMP false release event comes only from this branch.
					inputButtonSignal.Dispatch(InputEvents.JUMP, false);
				}
				
				yield return null;
			}
		}
		
	}
	
}
