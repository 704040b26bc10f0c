/*
 * Runs states that are components on the owner's GameObject. AddState attaches a disabled state
 * wired to this manager. GotoState exits and disables the current state, then enters and enables
 * the requested one, so only one state is enabled at a time.
 */
using UnityEngine;

public class StateManager<T> where T : MonoBehaviour
{
	public T stateObject;
	GameObject gameObject;

	public StateManager(T stateObject)
	{
		gameObject = stateObject.gameObject;
		this.stateObject = stateObject;
	}

   	public State<T> CurrentState { get;  private set; }

    public void AddState<U>() where U : State<T> 
	{
		State<T> state = gameObject.AddComponent<U>();
		state.stateManager = this;
		state.stateObject = stateObject;
		state.enabled = false;
	}

	public void GotoState<U>() where U : State<T>
	{
		if(CurrentState != null)
		{
			CurrentState.enabled = false;
			// Coroutines started by the outgoing state are stopped before ExitState runs.
			CurrentState.StopAllCoroutines();
			CurrentState.ExitState();
		}
		
		// U must have been added with AddState beforehand. Requesting the current state exits it
		// and enters it again.
		State<T> stateToEnable = gameObject.GetComponent<U>();
		CurrentState = stateToEnable; 
		// EnterState runs before the state is enabled, so its Update cannot run ahead of the enter
		// hook.
		CurrentState.EnterState();
		CurrentState.enabled = true;
	}
}
