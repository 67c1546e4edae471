// Plain stand-ins for the ad services. No ad can be shown here: the banner plug-in only records
// whether its banner shows, and the rewarded-ad plug-in finds no ad, unless a test's own call
// sets nextAdWatched; then the next request is watched to the end and its zone is handed to the
// listener that the game registered. Each request is recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdadPlugin : MonoBehaviour
{
    public static AdadPlugin instance;
    public bool bannerShown;

    void Awake()
    {
        instance = this;
    }

    public void EnableBannerAds()
    {
        bannerShown = true;
    }

    public void DisableBannerAds()
    {
        bannerShown = false;
    }
}

public class TapsellManager : MonoBehaviour
{
    public static TapsellManager instance;
    public bool nextAdWatched;
    public Action<string> onAdWatched;
    public readonly List<string> requests = new List<string>();

    void Awake()
    {
        instance = this;
    }

    public void requestAd(string zoneId, bool cached, bool show)
    {
        requests.Add(zoneId);
        if (!nextAdWatched)
        {
            Debug.Log("no ad available for zone " + zoneId);
            return;
        }
        nextAdWatched = false;
        onAdWatched(zoneId);
    }
}
