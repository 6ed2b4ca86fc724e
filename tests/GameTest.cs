using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine; log holds what the game and the ad and analytics
/// stand-ins print.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Host.Reset();
        Console.SetOut(log);
    }

    /// <summary>A node whose completions are counted.</summary>
    protected static Counter Node(string name = "Node") => new GameObject(name, typeof(NodeController)).AddComponent<Counter>();

    protected static T Make<T>(string name = "Test") where T : Component => new GameObject(name).AddComponent<T>();
}

public class Counter : NodeCompleteAction
{
    public int count;
    public override string GetTypeName() => "test/count";
    public override void OnComplete() => count++;
}
