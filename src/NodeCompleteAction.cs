using UnityEngine;

/// <summary>
/// One action of a node; NodeController.CheckCompletion runs OnComplete after StartDelay.
/// </summary>
public abstract class NodeCompleteAction : MonoBehaviour
{
    public float StartDelay;
    public bool FinishActing;

    public abstract string GetTypeName();

    public abstract void OnComplete();
}
