// Stand-in for the MoPub ad calls: no ad network, only an "ad:" line for what it does. An interstitial is
// shown only once loaded; a requested reward video is loaded, and showing it plays it through and
// reports the reward through the events below.
using System;
using System.Collections.Generic;

public enum MoPubAdPosition { TOP_CENTER, BOTTOM_CENTER }

public static class MoPubAds
{
    public static string _bannerAdUnitId = "banner";
    public static string _interstitialOnStartId = "interstitial-start";
    public static string _interstitialOnGpEndId = "interstitial-gameplay-end";
    public static string _rewardedOnSkipLevel = "rewarded-revive";

    public static event Action<string> OnRewardedVideoLoadedEvent;
    public static event Action<string> OnRewardedVideoReceivedRewardEvent;

    static readonly HashSet<string> loaded = new HashSet<string>();

    static void Say(string line) { Console.WriteLine("ad: " + line); }

    public static void initBanner(string adUnitId, MoPubAdPosition position) { Say("banner " + adUnitId + " created at " + position); }
    public static void showBanner(string adUnitId) { Say("banner " + adUnitId + " shown"); }
    public static void hideBanner(string adUnitId) { Say("banner " + adUnitId + " hidden"); }

    public static void loadAd(string adUnitId)
    {
        loaded.Add(adUnitId);
        Say("interstitial " + adUnitId + " loaded");
    }

    public static void showAd(string adUnitId)
    {
        Say("interstitial " + adUnitId + (loaded.Remove(adUnitId) ? " shown" : " not loaded, not shown"));
    }

    public static void initializeRewardVideo(string adUnitId) { Say("reward video " + adUnitId + " initialized"); }

    public static void requestRewardVideo(string adUnitId)
    {
        loaded.Add(adUnitId);
        Say("reward video " + adUnitId + " loaded");
        OnRewardedVideoLoadedEvent?.Invoke(adUnitId);
    }

    public static void showRewardVideo(string adUnitId)
    {
        if (!loaded.Remove(adUnitId))
        {
            Say("reward video " + adUnitId + " not loaded, not shown");
            return;
        }
        Say("reward video " + adUnitId + " played through");
        OnRewardedVideoReceivedRewardEvent?.Invoke(adUnitId);
    }

    internal static void Reset()
    {
        loaded.Clear();
        OnRewardedVideoLoadedEvent = null;
        OnRewardedVideoReceivedRewardEvent = null;
    }
}
