// Stand-in for the ad network's service (not rebuilt): it logs what it would show, and a reward
// video counts as fully watched.
using System;
using UnityEngine;

public class ADManager
{
    public void ShowBanner() => Debug.Log("[ad] banner shown");

    public void HideBanner() => Debug.Log("[ad] banner hidden");

    public void ShowIntersect() => Debug.Log("[ad] interstitial shown");

    public void ShowRewardVideo(Action onRewarded)
    {
        Debug.Log("[ad] reward video watched");
        onRewarded();
    }
}
