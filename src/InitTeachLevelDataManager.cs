/*
 * Tutorial-level version of the level tracker. It logs a fixed entry event and shows the banner,
 * then waits for the level-select or WinOrDie panel to appear. At that point it logs the play time
 * under _lm.nowlevel and hides the banner.
 */
using Zenject;
using UnityEngine;
using System.Collections;
using UniRx;
using System.Collections.Generic;

public class InitTeachLevelDataManager : MonoBehaviour {
    [Inject]
    TalkingDataController _tdc;
    [Inject]
    LevelManager _lm;
    [Inject]
    ADManager _ad;
    float startTime;

    GameObject SelectLevel;
    GameObject WinOrDiePanel;

    void OnEnable()
    {
        _tdc.OnEvent("玩家进入关卡教程关卡");
        _ad.ShowBanner();
        SelectLevel = GameObject.Find("UICanvas").transform.GetChild(1).GetChild(0).gameObject;
        WinOrDiePanel = SelectLevel.transform.parent.GetChild(1).Find("WinOrDie").gameObject;
        startTime = Time.time;
        Observable.FromCoroutine(_ => CountingTime()).Subscribe(__ => {
            _tdc.OnEvent("关卡" + _lm.nowlevel + "游戏时间", new Dictionary<string, string> { { "游戏时间", (Time.time - startTime).ToString() } });
            _ad.HideBanner();
        });
    }

    IEnumerator CountingTime()
    {
        // The coroutine completes on the first frame either panel is active, which triggers the
        // subscription above.
        yield return new WaitUntil(() => SelectLevel.activeSelf || WinOrDiePanel.activeSelf);
    }
}
