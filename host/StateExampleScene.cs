using UnityEngine;

/// <summary>
/// The StateManager library's examples: an object that walks, runs for two seconds and walks again, and the
/// coroutine state machine that crawls.
/// </summary>
public static class StateExampleScene
{
    public static void Build()
    {
        CommonScene.Build();
        new GameObject("StateObjectExample").AddComponent<StateObjectExample>();
        new GameObject("StateMachineTest").AddComponent<StateMachineTest>().state = StateMachineTest.State.Crawl;
    }
}
