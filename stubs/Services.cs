// Stand-ins for the ad service and the analytics service: they log what they are asked. A video is
// ready unless a test says otherwise, and a shown video counts as watched.
using System;
using UnityEngine;

public class GlobalAdManager
{
    public static readonly GlobalAdManager Instance = new GlobalAdManager();
    public bool videoReady = true;

    public bool hasVideo()
    {
        return videoReady;
    }

    public void showVideoAds(Action onWatched, string placement)
    {
        Debug.Log("Video ad: " + placement);
        if (hasVideo())
            onWatched();
    }

    public void showInterstitial(int index, string placement)
    {
        Debug.Log("Interstitial ad: " + placement);
    }
}

public class AnalyticsManager
{
    public static readonly AnalyticsManager Instance = new AnalyticsManager();

    public void levelEvent(string name)
    {
        Debug.Log("Analytics: " + name);
    }
}
