/*
 * A state machine driven by reflection. For the current enum value it calls an optional private
 * "<State>Enter" method. It then reruns the coroutine with the state's name until a different
 * state is requested. Finally it calls an optional "<State>Exit", commits the new state and starts
 * a fresh loop.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;

public class StateMachineTest : MonoBehaviour 
{
    public enum State
	{
        Crawl,
		Walk,
		Die,
	}
	
    public State state;

    private State desiredState;

    void Start() 
	{
		desiredState = state;
		StartCoroutine(StateLoop());
	}

	private void CrawlEnter()
	{
		print ("Starting to Crawl");
	}
	
	private IEnumerator Crawl()
	{
		print ("Crawling");

		yield return null;
	}
	
	private void CrawlExit()
	{
		print ("Stopping crawling");
	}


	private IEnumerator Walk()
	{
		yield return null;
	}

	private IEnumerator Die()
	{
		yield return null;
	}

    void GotoState(State newState) 
	{
		// A request made while another change is pending is ignored, so the first request wins.
		if(desiredState != state) return;
	
        desiredState = newState;
    }

	delegate void StateDelegate();

	StateDelegate TestDelegate;

    IEnumerator StateLoop() 
	{
        // For example, Crawl resolves to "CrawlEnter"; Walk and Die have no enter method and skip
        // this step.
        string enterMethodName = state + "Enter";
        MethodInfo enterInfo = GetType().GetMethod(enterMethodName, BindingFlags.NonPublic | BindingFlags.Instance);

        if(enterInfo != null) {

			// Passing true to CreateDelegate makes a signature mismatch throw rather than return
			// null.
			TestDelegate = System.Delegate.CreateDelegate(typeof(StateDelegate), this, enterInfo, true) as StateDelegate;
			TestDelegate();
        }
		
        string methodName = state.ToString();
		MethodInfo info = GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance );
        // When no state method is found, Crawl is requested and this loop ends without starting
        // another.
        if( info == null ) {
            Debug.LogError("No state function found for state ");
            GotoState(State.Crawl);
            yield break;
        }
	
        // The check runs only between passes, so a requested change takes effect after the current
        // pass finishes.
        while( state == desiredState ) 
		{
            yield return StartCoroutine((IEnumerator)info.Invoke(this, null));
        }

        string exitMethodName = state.ToString() + "Exit";
        MethodInfo exitInfo = GetType().GetMethod(exitMethodName, BindingFlags.NonPublic | BindingFlags.Instance);
        if(exitInfo != null) {
            exitInfo.Invoke(this, null);
        }		

        state = desiredState;
        // Each transition starts a new coroutine, and the current one ends here.
        StartCoroutine(StateLoop());
    }
}
