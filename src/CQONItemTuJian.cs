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
    /// Sets the global "itemislock" flag to 1; itemIndex is not used here.
    /// </summary>
    public override void OnComplete()
    {
        PlayerPrefs.SetInt("itemislock", 1);
        FinishActing = true;
    }
}
