using UnityEngine;
using UniRx;

public class CQONItemTuJian : NodeCompleteAction
{
    public int itemIndex;

    public override string GetTypeName()
    {
        return "沙雕系/解锁道具图鉴";
    }

    /// <summary>
    /// Unlocks item itemIndex's gallery entry ("itemislock" + itemIndex).
    /// </summary>
    public override void OnComplete()
    {
        PlayerPrefs.SetInt("itemislock" + itemIndex, 1);
        FinishActing = true;
    }
}
