/*
 * Builds and refreshes an item collection panel from a tab-separated text asset whose first line
 * is skipped. Start loads the records, creates one slot per record under root, then paints the
 * slots from flags read through CQ: unlocked items show their sprite, plus a new marker until
 * opened. Click opens the detail panel for an unlocked item or the tip panel for a locked one, and
 * the arrow handler reuses Click for a neighbouring slot. A locked item's tip can be unlocked
 * through a reward video, which stores a per-slot flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPanelManager : MonoBehaviour
{
    public TextAsset ts;
    public GameObject item;
    public Transform root;
    public Transform showRoot;
    public Transform tipRoot;
    public static ItemPanelManager instance;
    public CQCheckNewItem cni;
    
    /// <summary>
    /// One record per data line; Click reads column 0 as the title, 1 as the description and 4 as
    /// the tip.
    /// </summary>
    public List<string> miaoshuList = new List<string>();


    
    [Zenject.Inject]
    GameLanguageManager _glm = null;
    [Zenject.Inject]
    ADManager _ad = null;

    //没有物品格子数目
    public int maxcount = 3;
    private void Start()
    {
        instance = this;
        // Trailing line breaks are trimmed so no empty record is added; lines[0] is the header and
        // is skipped.
        string[] lines = ts.text.TrimEnd('\r', '\n').Split('\n');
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
    private void OnEnable()
    {
        // The first OnEnable runs before Start, while the list is still empty, so that refresh
        // only calls cni.CheckNew; Start then fills the list and refreshes the slots.
        CheckUpdate();
    }
    private void Init()
    {
        for (int i = 0; i < miaoshuList.Count; i++)
        {
            //实例化
            GameObject slot = Instantiate(item, root);
            // Slot names are the 0-based record index; Click parses them back and LeftOrRightArrow
            // finds slots by them.
            slot.name = i + "";
            slot.SetActive(true);
        }
    }
    /// <summary>
    /// 更新物品界面
    /// </summary>
    private void CheckUpdate()
    {
        // Slots start at child 1 of root, so record i-1 is child i; child 0 is not a slot.
        for (int i = 1; i <= miaoshuList.Count; i++)
        {
            // Here an item counts as unlocked when its key exists, while Click reads the stored
            // value and compares it to 1.
            if (CQ.checkKeyExist("itemislock" + CQ.instance.GetItemIndexSpriteIndex(i - 1)))
            {
                root.GetChild(i).GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
                root.GetChild(i).GetChild(0).gameObject.SetActive(true);
                root.GetChild(i).GetChild(1).gameObject.SetActive(true);
                root.GetChild(i).GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = CQ.instance.items[CQ.instance.GetItemIndexSpriteIndex(i - 1)];
                // The new marker stays until Click stores the newItemislock key for that sprite
                // index.
                if (!CQ.checkKeyExist("newItemislock" + CQ.instance.GetItemIndexSpriteIndex(i - 1)))
                {
                    root.GetChild(i).GetChild(2).gameObject.SetActive(true);//3是new
                }
                else
                {
                    root.GetChild(i).GetChild(2).gameObject.SetActive(false);//3是new
                }
            }
            else
            {
                root.GetChild(i).GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
                root.GetChild(i).GetChild(0).gameObject.SetActive(false);//清空背景图片
                root.GetChild(i).GetChild(1).gameObject.SetActive(false);//物品图片
                root.GetChild(i).GetChild(2).gameObject.SetActive(false);//3是new
            }

        }
        cni.CheckNew();
    }
    public void Click(Transform tr)
    {
        int index = int.Parse(tr.name);
        NowIndex = index;
        // At slot 0, child 4 of both panels is hidden; at the last slot, child 3 is; in between,
        // both show.
        if (index == 0)
        {
            showRoot.GetChild(0).GetChild(3).gameObject.SetActive(true);
            tipRoot.GetChild(0).GetChild(3).gameObject.SetActive(true);
            showRoot.GetChild(0).GetChild(4).gameObject.SetActive(false);
            tipRoot.GetChild(0).GetChild(4).gameObject.SetActive(false);
        }
        else if (index == root.childCount - 2)
        {
            showRoot.GetChild(0).GetChild(3).gameObject.SetActive(false);
            tipRoot.GetChild(0).GetChild(3).gameObject.SetActive(false);
            showRoot.GetChild(0).GetChild(4).gameObject.SetActive(true);
            tipRoot.GetChild(0).GetChild(4).gameObject.SetActive(true);
        }
        else
        {
            showRoot.GetChild(0).GetChild(3).gameObject.SetActive(true);
            tipRoot.GetChild(0).GetChild(3).gameObject.SetActive(true);
            showRoot.GetChild(0).GetChild(4).gameObject.SetActive(true);
            tipRoot.GetChild(0).GetChild(4).gameObject.SetActive(true);
        }
        // The unlock flag, the sprite and the new flag all use the sprite index mapped from the slot.
        if (CQ.LoadGameData("itemislock" + CQ.instance.GetItemIndexSpriteIndex(index), 0) == 1)
        {
            //说明物品解锁
            showRoot.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = CQ.instance.items[CQ.instance.GetItemIndexSpriteIndex(index)];
            showRoot.GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = miaoshuList[index].Split('\t')[1];
            showRoot.GetChild(0).GetChild(5).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = miaoshuList[index].Split('\t')[0];
            // Opening an unlocked item marks it as seen and hides the marker on its slot, which is
            // child index + 1.
            CQ.SaveGameDic("newItemislock" + CQ.instance.GetItemIndexSpriteIndex(index), 1);
            root.GetChild(index + 1).GetChild(2).gameObject.SetActive(false);
            showRoot.gameObject.SetActive(true);
        }
        else
        {
            // The tip flag is keyed by slot index, unlike the item keys, which use the mapped
            // sprite index.
            if (CQ.checkKeyExist("itemTipIsUnlock" + index) && CQ.LoadGameData("itemTipIsUnlock" + index) == 1)
            {
                tipRoot.GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "提示:\n" + miaoshuList[NowIndex].Split('\t')[4];
                tipRoot.GetChild(0).GetChild(5).gameObject.SetActive(false);
            }
            else
            {
                tipRoot.GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "未解锁";
                tipRoot.GetChild(0).GetChild(5).gameObject.SetActive(true);
            }

            tipRoot.gameObject.SetActive(true);

        }
        cni.CheckNew();
    }
    private int NowIndex = 0;//当前物品index
    /// <summary>
    /// 0为左，1为右
    /// </summary>
    /// <param name="direction"></param>
    public void LeftOrRightArrow(int direction)
    {
        showRoot.gameObject.SetActive(false);
        tipRoot.gameObject.SetActive(false);
        // direction is added to NowIndex, so from slot 2 a value of 1 opens slot 3 and -1 opens
        // slot 1; both panels are closed first and Click reopens the matching one.
        Click(root.Find((NowIndex + direction) + ""));
    }
    public void OnLookADButtonClicked()
    {
        // unlockTip is passed as the callback, so the flag is stored only when the ad manager
        // calls it.
        _ad.ShowRewardVideo(unlockTip);
    }
    private void unlockTip()
    {
        Debug.Log("here");
        // Uses NowIndex at callback time and the same key Click checks, so later opens of this
        // slot show the tip directly.
        CQ.SaveGameDic("itemTipIsUnlock" + NowIndex, 1);
        Debug.Log("here1");
        tipRoot.GetChild(0).GetChild(1).gameObject.SetActive(true);
        Debug.Log("here2");
        tipRoot.GetChild(0).GetChild(5).gameObject.SetActive(false);
        tipRoot.GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "提示:\n" + miaoshuList[NowIndex].Split('\t')[4];
    }
}
