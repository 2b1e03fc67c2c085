// Stand-in for the ad network's SDK (not the SDK itself): banners and interstitials are only logged,
// and a rewarded video is reported watched to the end.
using System;
using UnityEngine;

public static class AdNetwork
{
    public static void ShowBanner() => Debug.Log("Ads: banner shown");
    public static void HideBanner() => Debug.Log("Ads: banner hidden");
    public static void ShowInterstitial() => Debug.Log("Ads: interstitial shown");

    public static void ShowRewardedVideo(Action onWatched)
    {
        Debug.Log("Ads: rewarded video watched to the end");
        onWatched();
    }
}
