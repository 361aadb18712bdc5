/*
 * Sets up Unity Ads with the configured game ID when the platform supports it. On request it shows
 * an ad only if one is ready, and otherwise does nothing beyond logging.
 */
using UnityEngine;
using UnityEngine.Advertisements;

class UnityAdsPlay : MonoBehaviour
{
    public string UnityAdsAppID = "YOUR_UNITY_ADS_GAME_ID";



    void Awake() 
    {
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            // The second argument turns test mode off.
            Advertisement.Initialize(UnityAdsAppID,false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

    void Start()
    {
    
       
    }
    public void OnLevelWasLoaded(int level)
    {
        
    }
  
    public void ShowUnityAd()
    {
        Debug.Log("unityads");
        if( Advertisement.isReady())
        {
            ShowOptions options = new ShowOptions();
            // Whatever the ad's result, the game does nothing in response.
            options.resultCallback = (result) => 
            {
               
            };

            Advertisement.Show(null, options);
            
        }
    }
    
}
