using UnityEngine;

/// <summary>
/// The base component for one state run by a StateManager. It holds the manager and the owning
/// object, and EnterState and ExitState are optional hooks.
/// </summary>
public abstract class State<T> : MonoBehaviour 
		where T : MonoBehaviour {

	public StateManager<T> stateManager;
	public T stateObject;

	public virtual void EnterState() {}
	public virtual void ExitState() {}
}
