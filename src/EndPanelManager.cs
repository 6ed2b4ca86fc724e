/*
 * Builds the endings gallery. Start splits the text asset into rows, drops the first row, and
 * creates one slot per remaining row under root, named by its row index. CheckUpdate runs on Start
 * and on each enable; it shows each slot's image and its child 2 indicator based on the endislock
 * and newendislock keys of the ending given by GetEndIndexSpriteIndex. Click opens either the
 * detail view, filled from the row's tab-separated columns, or the tip view, whose tip text
 * UnlockTip reveals after a rewarded video. The arrows reopen Click at NowIndex plus the
 * direction.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class EndPanelManager : MonoBehaviour
{
    public TextAsset ts;

    public List<string> miaoshuList = new List<string>();

    public GameObject item;

    public Transform root;

    public Transform showRoot;

    public Transform tipRoot;

    public CQCheckNewItem cni;
    [Inject]
    private ADManager _ad;

    public int maxcount = 3;

    void Start()
    {
        // A trailing newline is trimmed first, so it adds no empty row and no slot.
        string[] lines= ts.text.TrimEnd('\r', '\n').Split('\n');
        // Row 0 is skipped, so a file with only that row produces no slots.
        if (lines.Length > 1)
        {
            for (int i = 1; i < lines.Length; i++)
            {
                miaoshuList.Add(lines[i]);
            }
        }

        Init();
        CheckUpdate();
    }
    void OnEnable()
    {
        CheckUpdate();
    }
    void Init()
    {
        for (int i = 0; i < miaoshuList.Count; i++)
        {
            // The slot's name is its row index, which Click parses back and LeftOrRightArrow looks
            // up by name.
            GameObject slot = Instantiate(item, root);
            slot.name = i.ToString();
            slot.SetActive(true);
        }
    }

    void CheckUpdate()
    {
        // Child 0 of root is not a slot, so slot i-1 sits at child i and maps to ending i-1.
        for (int i = 1; i <= miaoshuList.Count; i++)
        {
            if (CQ.checkKeyExist("endislock" + CQ.instance.GetEndIndexSpriteIndex(i-1)))
            {
                root.GetChild(i).gameObject.GetComponent<Image>().raycastTarget = true;
                root.GetChild(i).GetChild(0).gameObject.SetActive(true);
                root.GetChild(i).GetChild(1).gameObject.SetActive(true);
                // The sprite and both key checks use the mapped ending index, not i - 1 directly.
                root.GetChild(i).GetChild(1).GetChild(0).GetComponent<Image>().sprite = CQ.instance.ends[CQ.instance.GetEndIndexSpriteIndex(i-1)];
                // Child 2 shows until the ending has been opened once in Click, which saves
                // newendislock.
                if (!CQ.checkKeyExist("newendislock" + CQ.instance.GetEndIndexSpriteIndex(i-1)))
                {
                    root.GetChild(i).GetChild(2).gameObject.SetActive(true);
                }else
                {
                    root.GetChild(i).GetChild(2).gameObject.SetActive(false);
                }
            }else
            {
                // Locked slots still receive clicks, so Click can open the tip view for them.
                root.GetChild(i).gameObject.GetComponent<Image>().raycastTarget = true;
                root.GetChild(i).GetChild(0).gameObject.SetActive(false);
                root.GetChild(i).GetChild(1).gameObject.SetActive(false);
                root.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }            
        }
        cni.CheckNew();
    }

    int NowIndex;
    public void Click(Transform tr)
    {
        int index = int.Parse(tr.name);

        //ltrbutton
        if(index == 0)
        {
            // Children 3 and 4 of both views are set by position: the first slot hides 4, the last
            // slot hides 3, and middle slots show both.
            showRoot.GetChild(0).GetChild(3).gameObject.SetActive(true);
            tipRoot.GetChild(0).GetChild(3).gameObject.SetActive(true);
            showRoot.GetChild(0).GetChild(4).gameObject.SetActive(false);
            tipRoot.GetChild(0).GetChild(4).gameObject.SetActive(false);
        }else if(index == (root.childCount - 2))
        {
            // The last slot is childCount - 2 because child 0 is not a slot: 5 rows give 6
            // children, so index 4 is last.
            showRoot.GetChild(0).GetChild(3).gameObject.SetActive(false);
            tipRoot.GetChild(0).GetChild(3).gameObject.SetActive(false);
            showRoot.GetChild(0).GetChild(4).gameObject.SetActive(true);
            tipRoot.GetChild(0).GetChild(4).gameObject.SetActive(true);

        }else
        {
            showRoot.GetChild(0).GetChild(3).gameObject.SetActive(true);
            tipRoot.GetChild(0).GetChild(3).gameObject.SetActive(true);
            showRoot.GetChild(0).GetChild(4).gameObject.SetActive(true);
            tipRoot.GetChild(0).GetChild(4).gameObject.SetActive(true);
        }

        //showlike
        if (CQ.checkKeyExist("endislock" + CQ.instance.GetEndIndexSpriteIndex(index)))
        {
            showRoot.GetChild(0).GetChild(0).GetComponent<Image>().sprite = CQ.instance.ends[CQ.instance.GetEndIndexSpriteIndex(index)];
            // Column 1 fills child 1's text and column 0 the text under child 5; column 4 holds
            // the tip used in the locked branch.
            showRoot.GetChild(0).GetChild(1).GetComponent<Text>().text = miaoshuList[index].Split('\t')[1];
            showRoot.GetChild(0).GetChild(5).GetChild(0).GetComponent<Text>().text = miaoshuList[index].Split('\t')[0];
            showRoot.gameObject.SetActive(true);
            CQ.SaveGameDic("newendislock" + CQ.instance.GetEndIndexSpriteIndex(index), 1);
            // Slot index sits at child index + 1, so this hides that slot's indicator at once.
            root.GetChild(index + 1).GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            // The tip unlock key uses the slot index, not the mapped ending index.
            if (CQ.checkKeyExist("endTipIsUnlock" + index) && CQ.LoadGameData("endTipIsUnlock" + index) == 1)
            {
                tipRoot.GetChild(0).GetChild(5).gameObject.SetActive(false);
                tipRoot.GetChild(0).GetChild(1).GetComponent<Text>().text = "提示:\n" + miaoshuList[index].Split('\t')[4];
            }
            else
            {
                tipRoot.GetChild(0).GetChild(5).gameObject.SetActive(true);
                tipRoot.GetChild(0).GetChild(1).GetComponent<Text>().text = "未解锁";
            }
            tipRoot.gameObject.SetActive(true);
        }
        cni.CheckNew();
        NowIndex = index;
    }
    public void LeftOrRightArrow(int direction)
    {
        showRoot.gameObject.SetActive(false);
        tipRoot.gameObject.SetActive(false);
        // The neighbour is found by its slot name, and Click parses that name back into NowIndex.
        Click(root.transform.Find((NowIndex + direction).ToString()));
    }

    public void OnLoockADbuttonClicked()
    {
        _ad.ShowRewardVideo(UnlockTip);
    }

    void UnlockTip()
    {
        // NowIndex comes from the last Click, so the tip unlocked is the one being viewed.
        CQ.SaveGameDic("endTipIsUnlock" + NowIndex, 1);
        tipRoot.GetChild(0).GetChild(1).gameObject.SetActive(true);
        tipRoot.GetChild(0).GetChild(5).gameObject.SetActive(false);
        tipRoot.GetChild(0).GetChild(1).GetComponent<Text>().text = "提示:\n" + miaoshuList[NowIndex].Split('\t')[4];
    }
}
