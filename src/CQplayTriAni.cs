/*
 * When the node completes, sets the trigger named triname on the Animator ani.
 */
using UnityEngine;
using UnityEngine.UI;

public class CQplayTriAni : NodeCompleteAction
{
    public Animator ani;
    public string triname;

    public override string GetTypeName()
    {
        return "沙雕系/播放AniTri动画";
    }

    public override void OnComplete()
    {
        ani.SetTrigger(triname);
        FinishActing = true;
    }
}
