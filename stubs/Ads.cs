// Stand-in for the three ad SDKs the game calls: Unity Ads (UnityEngine.Advertisements),
// Chartboost (ChartboostSDK; its enums stay in src/ChartboostSDK/CBConstant.cs) and AppLovin
// (Applovin_example), written from their callers src/UnityAdsPlay.cs, src/ChartBoostC.cs and src/showAD.cs.
// There is no ad network here: each show prints which ad it would show and reports it finished.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static bool initialized;

        public static bool isSupported => true;
        public static bool allowPrecache;

        public static void Initialize(string appId, bool testMode) { initialized = true; }

        public static bool isReady() => initialized;

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("[ads] Unity Ads: showing interstitial (zone " + (zoneId ?? "default") + ")");
            Debug.Log("[ads] Unity Ads: finished");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string name;
        private CBLocation(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) { }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("[ads] Chartboost: showing interstitial at " + location);
            Debug.Log("[ads] Chartboost: finished");
        }
    }
}

public class Applovin_example : MonoBehaviour
{
    public void showAddFullScreen()
    {
        Debug.Log("[ads] AppLovin: showing full screen interstitial");
        Debug.Log("[ads] AppLovin: finished");
    }
}
