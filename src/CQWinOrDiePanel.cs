/*
 * On enable, shows an interstitial ad, except on level 1 and at most once every 180 seconds for
 * this instance. It also hides TipPanel and shows LookADButton only if a TipInfo asset loads for
 * the current level. Clicking the button just opens TipPanel.
 */
using System;
using System.Collections;
using UnityEngine;
using UniRx;
using Zenject;

public class CQWinOrDiePanel : MonoBehaviour
{
    public GameObject LookADButton;
    public GameObject TipPanel;
    private bool canLoadAd = true;
    [Inject]
    private ADManager _ad;
    [Inject]
    private TalkingDataController _tdc;
    [Inject]
    private LevelManager _lm;

    private void OnEnable()
    {
        LevelEndADPlayer();

        TipPanel.SetActive(false);
        try
        {
            TipInfo ti = Resources.Load<TipInfo>("Tips/" + _lm.nowlevel);
            // Resources.Load gives null when the asset is missing, which hides the button here.
            LookADButton.SetActive(ti != null);
        }
        catch
        {
            LookADButton.SetActive(false);
        }
    }

    private void LevelEndADPlayer()
    {
        if(canLoadAd && _lm.nowlevel != 1)
        {
            _tdc.OnEvent("插页广告弹出");
            _ad.ShowIntersect();
            canLoadAd = false;
            // canLoadAd stays false until the 180-second coroutine finishes and the subscription
            // sets it back to true.
            Observable.FromCoroutine(cancellationToken => WaitForThreeMin())
            .Subscribe(_ =>
            {
                canLoadAd = true;
            });
        }
        else
        {
            Debug.Log("广告还没准备好");
        }
    }

    private IEnumerator WaitForThreeMin()
    {
        yield return new WaitForSeconds(180f);
    }

    public void OnLookADButtonClicked()
    {
        TipPanel.SetActive(true);
    }
}
