/*
 * Shows ads from three networks in turn, one per call, and saves the index of the next network in
 * PlayerPrefs. The pausing path waits half a second, then shows the ad and sets game time to zero.
 */
using UnityEngine;


public class showAD : MonoBehaviour
{
	public GameObject[] reklamy;


	void Start ()
	{	
	
	}
	
    public void showAd()
    {
        // Cancelling first makes repeated calls within the delay lead to one pause.
        CancelInvoke("pause");
        Invoke("pause",0.5f);
    }
	public void pause()
	{
		reklamya();
        Time.timeScale=0;
	}
    public void showAdNotPause()
    {
        reklamya();
    }
	void reklamya()
    {
		
		
		// A missing key reads as 0, so the first ad comes from Unity Ads.
		int adIndex = PlayerPrefs.GetInt("ad");
		if(adIndex==0)
		{
			reklamy[adIndex].GetComponent<UnityAdsPlay>().ShowUnityAd();
		}
		
		else
			if(adIndex==1)
		{
			reklamy[adIndex].GetComponent<Applovin_example>().showAddFullScreen();
		}
		
		else
			if(adIndex==2)
		{
			reklamy[adIndex].GetComponent<ChartBoostC>().ShowCharboostAd();
		}




		
		
		adIndex++;
		
		
		// For example, after index 2 (Chartboost) the index wraps back to 0.
		if(adIndex>2)
		{
			adIndex=0;
		}
		
		
		PlayerPrefs.SetInt("ad",adIndex);
		


	}
	
	
	void toNormal()
	{
	}
	
	
}
