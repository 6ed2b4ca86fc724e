/*
 * Flips on each time the node completes, then calls CheckCompletion on offAfterFinish when the new
 * state is off, or on onAfterFinish when it is on, skipping a null target.
 */
using UnityEngine;

public class CQONOFF : NodeCompleteAction
{
    public bool on;
    public NodeController onAfterFinish;
    public NodeController offAfterFinish;

    public override string GetTypeName()
    {
        return "沙雕系/开关型事件";
    }

    public override void OnComplete()
    {
        on = !on;
        if (!on)
        {
            if (offAfterFinish != null) offAfterFinish.CheckCompletion();
        }
        else
        {
            if (onAfterFinish != null) onAfterFinish.CheckCompletion();
        }
        FinishActing = true;
    }
}
