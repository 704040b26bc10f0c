/*
 * An example walking state. While active it listens for the owner's external event. Update
 * immediately requests the running state and then sets the object's speed.
 */
using UnityEngine;

public class StateExampleWalking : State<StateObjectExample> 
{
	private StateObjectExample stateObjectExample;

	private void Awake()
	{
		stateObjectExample = GetComponent<StateObjectExample>();
	}

	public override void EnterState() 
	{
		print("Hello, I'm walking.");
		// The handler is added on enter and removed on exit, so only the active state receives the
		// event.
		stateObjectExample.SomeExternalEvent += OnSomeExternalEvent;
	}

	private void Update()
	{
		print ("walking");

		// GotoState disables this component, but the rest of this Update still runs, so speed is
		// set after the switch.
		stateManager.GotoState<StateExampleRunning>();

		stateObject.speed = 5;
	}

	public override void ExitState() 
	{ 
		print("I'm giving up walking.");
		stateObjectExample.SomeExternalEvent -= OnSomeExternalEvent;
	}

	private void OnSomeExternalEvent()
	{
	}
}
