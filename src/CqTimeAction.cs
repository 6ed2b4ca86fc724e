/*
 * Starts a countdown of time seconds when the node completes and calls ActionAfterFinish's
 * CheckCompletion once it reaches zero or below.
 */
using UnityEngine;

public class CqTimeAction : NodeCompleteAction
{
    public float time;
    private bool isStart= false;

    public NodeController ActionAfterFinish;

    public override string GetTypeName()
    {
        return "沙雕系/计时型事件";
    }

    public override void OnComplete()
    {
        isStart = true;
        FinishActing = true;
    }

    private void Update()
    {
        if (isStart)
        {
            // The field itself is decremented, so after one run time is already at or below 0 and
            // a second completion fires on the next frame.
            time -= Time.deltaTime;
            if (time <= 0)
            {
                isStart = false;
                if (ActionAfterFinish != null) ActionAfterFinish.CheckCompletion();
            }
        }
    }
}
