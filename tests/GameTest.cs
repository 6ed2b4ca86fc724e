using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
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

    /// <summary>How often the log holds text.</summary>
    protected int Count(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;

    protected static bool On(Component c) => c.gameObject.activeSelf;

    protected static string TextOf(Transform t) => t.GetComponent<Text>().text;

    /// <summary>Makes each missing object on the path under root, with the given components.</summary>
    protected static GameObject At(GameObject root, string path, params Type[] components)
    {
        foreach (string name in path.Split('/'))
        {
            Transform child = root.transform.Find(name);
            root = child ? child.gameObject : DemoScene.Child(root, name, components);
        }
        return root;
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
    public NodeController controller => GetComponent<NodeController>();
    public override string GetTypeName() => "test/count";
    public override void OnComplete() => count++;
}

public class Enables : MonoBehaviour
{
    public int count;
    void OnEnable() => count++;
}
