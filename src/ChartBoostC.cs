/*
 * Caches a Chartboost interstitial at the default location on start and after each level load, and
 * shows it on request.
 */
using UnityEngine;
 
using ChartboostSDK;
 
public class ChartBoostC : MonoBehaviour {
 
void Start() {
        Chartboost.cacheInterstitial( CBLocation.Default);
 
}
public void OnLevelWasLoaded(int level)
{
    Chartboost.cacheInterstitial( CBLocation.Default);
}
public void ShowCharboostAd()
{
    Debug.Log("chartboost");
    Chartboost.showInterstitial( CBLocation.Default);
}
}
