/*
 * A node action that, when completed, turns on each object of ActivateGos and then turns off each
 * of DeactivateGos, finishing in the same call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivationAction : NodeCompleteAction
{
    public List<GameObject> ActivateGos = new List<GameObject>();
    public List<GameObject> DeactivateGos = new List<GameObject>();

    public override string GetTypeName()
    {
        return "通用/显示或隐藏物体";
    }

    /// <summary>
    /// Activates the first list, then deactivates the second.
    /// </summary>
    public override void OnComplete()
    {
        foreach (GameObject go in ActivateGos) go.SetActive(true);
        foreach (GameObject go in DeactivateGos) go.SetActive(false);
        // Both lists are applied synchronously, so the action counts as finished at once.
        FinishActing = true;
    }
}
