using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

    protected static T Make<T>(string name = "Test", bool active = true) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    /// <summary>Gives each empty public object, transform, component or asset field of c a new one.</summary>
    protected static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in typeof(T).GetFields().Where(f => typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is null))
        {
            Type t = f.FieldType;
            var go = new GameObject(f.Name, t == typeof(RectTransform) ? new[] { t } : new Type[0]);
            f.SetValue(c, t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : typeof(Component).IsAssignableFrom(t) ? go.AddComponent(t) : Activator.CreateInstance(t));
        }
        return c;
    }
}

public class Counter : NodeCompleteAction
{
    public int count;
    public override string GetTypeName() => "test/count";
    public override void OnComplete() => count++;
}
