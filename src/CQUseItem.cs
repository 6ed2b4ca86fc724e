/*
 * Lets a bag item be used on this object. Entering its 2D trigger sets iscan; when checkPage is
 * set, this happens only if BagCon's nowMoveIndex equals usePageIndex. While iscan is set, a
 * left-button release with BagCon's selectItem equal to itemIndex calls OnComplete. OnComplete
 * decrements daishiyongcishu, calls BagCon's UseItem when isXiaoHao is true, and then fires
 * ActionAfterFinish at zero or SmallAfterFinish while the count is still above zero. Leaving the
 * trigger clears iscan one frame later through Up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CQUseItem : NodeCompleteAction,IPointerEnterHandler,IPointerExitHandler
{
    public bool iscan;

    public int itemIndex;

    public bool checkPage;
    public int usePageIndex;

    public NodeController ActionAfterFinish;
    public NodeController SmallAfterFinish;

    public int daishiyongcishu = 1;

    public bool isXiaoHao = true;

    public bool isQiangZhiUse;

    public override string GetTypeName()
    {
        return "沙雕系/使用物品";
    }

    public override void OnComplete()
    {
        if (isXiaoHao)
        {
            // With isQiangZhiUse set, itemIndex goes to UseItem; otherwise the value 999 is
            // passed.
            if (isQiangZhiUse)
            {
                daishiyongcishu--;
                BagCon.instance.UseItem(itemIndex);
            }
            else
            {
                daishiyongcishu--;
                BagCon.instance.UseItem(999);
            }
        }
        else
        {
            daishiyongcishu--;
        }

        // For example, with daishiyongcishu at 2: the first use leaves 1 and fires
        // SmallAfterFinish, and the second leaves 0 and fires ActionAfterFinish. Nothing fires at
        // zero when ActionAfterFinish is null.
        if (ActionAfterFinish != null || daishiyongcishu > 0)
        {
            if (daishiyongcishu <= 0)
            {
                ActionAfterFinish.CheckCompletion();
            }
            else if (SmallAfterFinish != null)
            {
                SmallAfterFinish.CheckCompletion();
            }
        }

        iscan = false;
        FinishActing = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    /// <summary>
    /// The one-frame wait lets an Update in the same frame as the trigger exit still handle a
    /// button release.
    /// </summary>
    public IEnumerator Up()
    {
        yield return 0;
        iscan = false;
    }

    private void Update()
    {
        if (iscan)
        {
            if (Input.GetMouseButtonUp(0))
            {
                print(BagCon.instance.selectItem);
                if (BagCon.instance.selectItem == itemIndex)
                {
                    print("使用道具");
                    OnComplete();
                }
                // Any release clears iscan, even with the wrong item selected, so another try
                // needs the trigger entered again.
                iscan = false;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        StartCoroutine(Up());
        print("退出使用范围");
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (checkPage)
        {
            if (BagCon.instance.gmc.nowMoveIndex == usePageIndex)
            {
                print("进入使用范围");
                iscan = true;
            }
        }
        else
        {
            print("进入使用范围");
            iscan = true;
        }
    }
}
