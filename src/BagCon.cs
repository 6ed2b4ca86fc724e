using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item bag: the items held and the selected one (-1 for none).
/// </summary>
public class BagCon : MonoBehaviour
{
    public static BagCon instance;

    public List<int> items = new List<int>();
    public int selectItem = -1;
    /// <summary>
    /// True while the view arrows may move the level.
    /// </summary>
    public bool ismove = true;
    public bool isCon = true;
    public bool duseDieOrWin;
    public GameMoveCon gmc;
    public GameObject panel;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Removes the item from the bag (999: the selected one) and clears the selection.
    /// </summary>
    public void UseItem(int index)
    {
        items.Remove(index == 999 ? selectItem : index);
        selectItem = -1;
    }

    public void WinOrDieHidePanel()
    {
        panel.SetActive(false);
    }
}
