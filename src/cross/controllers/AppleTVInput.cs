/*
 * Polls the Apple TV remote once per frame in a coroutine and turns axis and button changes into
 * input signals. Axis values outside a dead zone are passed on with their sign. The menu and
 * play/pause buttons fire on press only, while the click button sends JUMP true on press and false
 * on release.
 */
using UnityEngine;
using System.Collections;
using torverix.common;
using torverix.cross.config;

namespace torverix.cross.controllers{

class AppleTVInput : IInput
{
    private bool activated = true;
	[Inject]
	public InputButtonSignal inputButtonSignal{get;set;}
	[Inject]
	public InputAxisSignal inputAxisSignal{get;set;}
	[Inject]
	public IRoutineRunner routineRunner{get;set;}

	/// <summary>
	/// Dead zone: a Horizontal value of 0.03 sends nothing, 0.5 sends RIGHT with 0.5, and -0.5
	/// sends LEFT with -0.5.
	/// </summary>
	private const float SENSIBILITY = 0.05f;
	
    [PostConstruct]
    public void Init()
    {
        Debug.Log("Init appleTV input controller");
        Listen();
    }
	
	public void Stop()
	{
		// The loop exits at its next check. A later Listen starts a coroutine that ends at once,
		// because the flag stays false.
		activated = false;
	}
	
	
	public void Listen()
	{
		// Runs through the injected runner because this class is not a MonoBehaviour. Calling
		// Listen twice while active runs two loops and doubles every dispatch.
		routineRunner.StartCoroutine(Update());
	}

    IEnumerator Update()
    {
        while (activated)
        {
			if (Input.GetAxis("Horizontal") != 0) {

                float value = Input.GetAxis("Horizontal");
				if(value > SENSIBILITY){
				inputAxisSignal.Dispatch(InputEvents.RIGHT, value);}
				else if(value < -SENSIBILITY){
				inputAxisSignal.Dispatch(InputEvents.LEFT, value);}
            }
			
			
			if (Input.GetAxis("Vertical") != 0) {

				float value = Input.GetAxis("Vertical");
				if(value > SENSIBILITY){
					inputAxisSignal.Dispatch(InputEvents.UP, value);}
					else if(value < -SENSIBILITY){
					inputAxisSignal.Dispatch(InputEvents.DOWN, value);}
				}

			
			if(Input.GetButtonDown("MenuRemote")){
				Debug.Log("MENU REMOTE");
				inputButtonSignal.Dispatch(InputEvents.MENU, true);
			}
				
			if(Input.GetButtonDown("PlayPauseRemote")){
				inputButtonSignal.Dispatch(InputEvents.ACTION_0, true);
			}
			
			if(Input.GetButtonDown("ClickRemote")){
				Debug.Log("CLICK REMOTE");
				inputButtonSignal.Dispatch(InputEvents.JUMP, true);
			} else if(Input.GetButtonUp("ClickRemote")){
				inputButtonSignal.Dispatch(InputEvents.JUMP, false);
			}

            yield return null;
        }

    }

}

}
