/*
 * Runs the per-level tip and strategy panel. On enable, the saved TipUnlock flag decides whether
 * the tip's lock overlay (child 1 of tip) shows, and the StrategyUnlock flag picks the strategy
 * button's label. The level's TipInfo asset is then loaded and text 0 is shown in the current
 * language. Button clicks go through OnTipOrStrategyButtonClicked, which plays a rewarded video
 * before GetTip or GetStrategy save the unlock flag, fill the UI and send analytics events. A
 * strategy can only be requested once the tip overlay is hidden, that is, after the tip is
 * unlocked.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class CQTipPanelManager : MonoBehaviour
{
    [Inject]
    private LevelManager _lm;
    [Inject]
    private GameLanguageManager _glm;
    [Inject]
    private ADManager _ad;

    public GameObject root;//包括了tip和stragegy的root

    public GameObject StrategyPanel;
    private TipInfo TipInfo;
    [Inject]
    private TalkingDataController _tdc;

    void OnEnable()
    {
        InitTip();
    }

    void InitTip()
    {
        if (CQ.checkKeyExist("Level" + _lm.nowlevel + "TipUnlock"))
        {
            // A key that exists but holds anything other than 1 is treated like a missing key, so
            // the lock overlay stays visible.
            if (CQ.LoadGameData("Level" + _lm.nowlevel + "TipUnlock") == 1) root.transform.Find("tip").GetChild(1).gameObject.SetActive(false);
            else root.transform.Find("tip").GetChild(1).gameObject.SetActive(true);
        }
        else root.transform.Find("tip").GetChild(1).gameObject.SetActive(true);

        if (CQ.checkKeyExist("Level" + _lm.nowlevel + "StrategyUnlock"))
        {
            // A saved 1 loads the 查看攻略 label; any other value, or no key, loads 获得攻略.
            if (CQ.LoadGameData("Level" + _lm.nowlevel + "StrategyUnlock") == 1) root.transform.Find("strategy").GetChild(1).GetChild(1).gameObject.GetComponent<MultiLanguageTextController>().SetText(Resources.Load<MultiLanguageText>("Materials/MultiMat/查看攻略"));
            else root.transform.Find("strategy").GetChild(1).GetChild(1).gameObject.GetComponent<MultiLanguageTextController>().SetText(Resources.Load<MultiLanguageText>("Materials/MultiMat/获得攻略"));
        }
        else root.transform.Find("strategy").GetChild(1).GetChild(1).gameObject.GetComponent<MultiLanguageTextController>().SetText(Resources.Load<MultiLanguageText>("Materials/MultiMat/获得攻略"));

        root.SetActive(true);
        transform.Find("TipNotFound").gameObject.SetActive(false);
        StrategyPanel.SetActive(false);
        // A missing asset loads as null and throws when its text array is read for one of the
        // three handled languages; the catch then hides root and shows TipNotFound.
        try
        {
            // The loaded TipInfo is kept in a field because GetStrategy reads it later.
            TipInfo = Resources.Load<TipInfo>("Tips/" + _lm.nowlevel);
            root.SetActive(true);
            root.transform.Find("tip").GetChild(0).GetComponent<Text>().text = TipsInCurrentLanguage(TipInfo, _glm,0);
            transform.Find("TipNotFound").gameObject.SetActive(false);
        }
        catch
        {
            root.SetActive(false);
            transform.Find("TipNotFound").gameObject.SetActive(true);
        }

        // The object at root child 2, then 1, then 0 is shown unless the saved strategy flag
        // equals 1.
        if (CQ.LoadGameData("Level" + _lm.nowlevel + "StrategyUnlock", 0) == 1)
        {
            root.transform.GetChild(2).GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            root.transform.GetChild(2).GetChild(1).GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Index 0 is the tip text. GetStrategy reads index + 1, so GetStrategy(0) shows entry 1.
    /// Languages other than the three handled return an empty string.
    /// </summary>
    public static string TipsInCurrentLanguage(TipInfo tipInfo,GameLanguageManager glm, int index)
    {
        switch (glm.CurrentLanguage)
        {
            case GameLanguageManager.SupportedLanguage.Chinese:
                return tipInfo.texts_cn[index];
            case GameLanguageManager.SupportedLanguage.English:
                return tipInfo.texts_en[index];
            case GameLanguageManager.SupportedLanguage.Japanese:
                return tipInfo.texts_jp[index];
        }
        return string.Empty;
    }

    /// <summary>
    /// Handed to ShowRewardVideo as its callback, not called directly by the click handler.
    /// </summary>
    public void GetTip()
    {
        //tip解锁
        root.transform.Find("tip").GetChild(1).gameObject.SetActive(false);
        // InitTip reads this saved 1 on later enables and keeps the overlay hidden.
        CQ.SaveGameDic("Level" + _lm.nowlevel + "TipUnlock", 1);
        _tdc.OnEvent("查看关卡" + _lm.nowlevel + "提示");
        _tdc.OnEvent("查看关卡提示");
    }

    /// <summary>
    /// Relies on TipInfo already loaded by InitTip; the sprite and entry index + 1 fill the panel.
    /// </summary>
    public void GetStrategy(int index)
    {
        //strategy
        StrategyPanel.transform.GetChild(1).Find("tipImage").GetComponent<Image>().sprite = TipInfo.sprites;
        StrategyPanel.transform.Find("tipText").GetComponent<Text>().text = TipsInCurrentLanguage(TipInfo, _glm, index + 1);
        StrategyPanel.SetActive(true);
        // Saving the flag lets later Strategy clicks open the panel directly, without another
        // video.
        CQ.SaveGameDic("Level" + _lm.nowlevel + "StrategyUnlock", 1);
        _tdc.OnEvent("查看关卡" + _lm.nowlevel + "攻略");
        _tdc.OnEvent("查看关卡攻略");
    }

    public void OnTipOrStrategyButtonClicked(string str)
    {
        switch (str)
        {
            case "Tip":
                _ad.ShowRewardVideo(GetTip);
                break;
            case "Strategy":
                // A strategy already bought opens at once and returns before the ad path.
                if (CQ.checkKeyExist("Level" + _lm.nowlevel + "StrategyUnlock"))
                {
                    //攻略已解锁
                    if (CQ.LoadGameData("Level" + _lm.nowlevel + "StrategyUnlock") == 1)
                    {
                        GetStrategy(0);
                        return;
                    }
                }

                //攻略未解锁
                if (root.transform.Find("tip").GetChild(1).gameObject.activeSelf)
                {
                    //如果tip也没解锁，先提示玩家观看tip才可以观看攻略
                    transform.Find("PromptPanel").gameObject.SetActive(true);
                }
                else
                {
                    // The tip overlay being hidden stands for an unlocked tip, so only then is a
                    // video offered for the strategy.
                    _ad.ShowRewardVideo(() =>
                    {
                        GetStrategy(0);
                    }
                    );
                    _tdc.OnEvent("玩家观看激励视频");
                }
                break;
        }
    }
}
