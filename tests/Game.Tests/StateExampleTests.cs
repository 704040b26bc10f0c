/*
 * Checks the state example scene through what it prints. WithOutput sends Console.Out to a
 * StringWriter for the length of a test, and Lines keeps only the four known state lines, in
 * order, dropping any other logging. The first test watches the example swap its walking and
 * running components and back. The second adds a StateMachineTest, drives its private GotoState by
 * reflection, and looks for the enter and exit messages.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class StateExampleTests
{
    static readonly string[] StateLines = { "Hello, I'm walking.", "walking", "I'm giving up walking.", "running" };

    [Fact]
    public void WalkingSwitchesToRunningForTwoSecondsThenWalksAgain()
    {
        WithOutput(output =>
        {
            TestGame.Start("StateExample");
            StateObjectExample example = UnityEngine.Object.FindObjectOfType<StateObjectExample>();
            StateExampleWalking walking = example.GetComponent<StateExampleWalking>();
            StateExampleRunning running = example.GetComponent<StateExampleRunning>();

            Engine.Run(2);
            Assert.True(running.enabled);
            Assert.False(walking.enabled);
            // After 2 s the output is one greeting and walking line, the switch message, then
            // running lines until this point.
            Assert.Equal(new[] { "Hello, I'm walking.", "walking", "I'm giving up walking.", "running", "running", "running", "running" }, Lines(output));

            // One frame later it switches back to walking, which greets again.
            Engine.Frame();
            Assert.True(walking.enabled);
            Assert.False(running.enabled);
            Assert.Equal("Hello, I'm walking.", Lines(output).Last());
        });
    }

    [Fact]
    public void TheStateMachineStartsInItsSetStateAndEntersEachStateItGoesTo()
    {
        WithOutput(output =>
        {
            TestGame.Start("StateExample");
            StateMachineTest machine = new GameObject("Walker").AddComponent<StateMachineTest>();
            machine.state = StateMachineTest.State.Walk;
            MethodInfo gotoState = typeof(StateMachineTest).GetMethod("GotoState", BindingFlags.NonPublic | BindingFlags.Instance);
            Engine.Frame();
            // Output from the scene start and the first frame is cleared, so the checks see only
            // the transitions.
            output.GetStringBuilder().Clear();

            // GotoState is private, so it is invoked through reflection.
            gotoState.Invoke(machine, new object[] { StateMachineTest.State.Crawl });
            Engine.Run(0.2f);
            Assert.Equal(StateMachineTest.State.Crawl, machine.state);
            Assert.Contains("Starting to Crawl", output.ToString());

            gotoState.Invoke(machine, new object[] { StateMachineTest.State.Die });
            Engine.Run(0.2f);
            Assert.Equal(StateMachineTest.State.Die, machine.state);
            Assert.Contains("Stopping crawling", output.ToString());
        });
    }

    // Runs the test with standard output (print and Debug.Log) going to the writer it is given.
    static void WithOutput(Action<StringWriter> test)
    {
        // The previous writer is restored in finally, so a failing test cannot leave output
        // redirected for later tests.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            test(output);
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    static string[] Lines(StringWriter output)
    {
        // Splits on the platform newline and keeps only exact state lines, in the order printed.
        return output.ToString().Split(Environment.NewLine).Where(StateLines.Contains).ToArray();
    }
}
