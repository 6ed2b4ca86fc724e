using UnityEngine;

/// <summary>
/// A level asset: prefab is what GameSceneManager.ShowScene shows.
/// </summary>
public class SceneInfoBase : ScriptableObject
{
    public GameObject prefab;
}
