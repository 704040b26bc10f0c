using UnityEngine;
using System;

public class StateObjectExample : MonoBehaviour 
{
	private StateManager<StateObjectExample> stateManager;

	public float speed = 5;
	public float walkSpeed = 3;
	public float runSpeed = 9;

	public event Action SomeExternalEvent;

	private void Awake()
	{
		print ("Hello, this is the example object with states starting up.");
		// States must be added before the first GotoState, which looks them up as components.
		stateManager = new StateManager<StateObjectExample>(this);
		stateManager.AddState<StateExampleWalking>();
		stateManager.AddState<StateExampleRunning>();
		
		stateManager.GotoState<StateExampleWalking>();
	}	

	public void CallSomeExternalEvent()
	{
		// More than one handler means a state subscribed without unsubscribing on exit. The error
		// is logged and the event is still raised.
		if (SomeExternalEvent != null && SomeExternalEvent.GetInvocationList().Length > 1)
		{
			//if you've wired up the external event to more than one method, better stop it now, to help with debugging. 
			Debug.LogError ("Event OnSomeExternalEvent has been wired up to more than one handler.  You've forgotten to -= at the end of a state somewhere."); 
		}
		
		if(SomeExternalEvent != null)
		{
			SomeExternalEvent();
		}
	}
}
