/*
 * Node completion action that reports a type name; its completion does nothing.
 */
using UnityEngine;
using Zenject;

public class HHH : NodeCompleteAction
{
    public override string GetTypeName()
    {
        return "沙雕系/tjia";
    }
    public override void OnComplete()
    {
    }
}
