/*
 * An example running state. On entry it prints every half second and, after two seconds, switches
 * to the walking state.
 */
using UnityEngine;
using System.Collections;

public class StateExampleRunning : State<StateObjectExample> 
{
	public override void EnterState()
	{
		StartCoroutine(ChangeStateTimer(2));

		StartCoroutine(LatentUpdate());
	}

	private IEnumerator LatentUpdate()
	{
        while(true)
		{
			print("running");
			yield return new WaitForSeconds(0.5f);
		}
	}

	private IEnumerator ChangeStateTimer(float time)
	{
		yield return new WaitForSeconds(time);

		// GotoState stops every coroutine on this state, ending this timer and the print loop.
		stateManager.GotoState<StateExampleWalking>();
	}
}
