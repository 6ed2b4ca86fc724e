using UnityEngine;

/// <summary>
/// A node of a level; completing it runs every NodeCompleteAction on its GameObject.
/// </summary>
public class NodeController : MonoBehaviour
{
    /// <summary>
    /// Each action completes after its own StartDelay, at once when it is 0.
    /// </summary>
    public void CheckCompletion()
    {
        foreach (NodeCompleteAction action in GetComponents<NodeCompleteAction>())
        {
            if (action.StartDelay > 0) action.Invoke("OnComplete", action.StartDelay);
            else action.OnComplete();
        }
    }
}
