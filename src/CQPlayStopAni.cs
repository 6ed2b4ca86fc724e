/*
 * When the node completes, sets ani's speed to 1 if on is true and to 0 otherwise, so the
 * animation resumes or freezes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CQPlayStopAni : NodeCompleteAction
{
    public bool on;
    public Animator ani;
    public override string GetTypeName()
    {
        return "沙雕系/暂停或播放动画";
    }
    public override void OnComplete()
    {
        if(on)
        {
            ani.speed = 1f;
        }
        else
        {
            ani.speed = 0f;
        }
        FinishActing = true;
    }
}
