using UnityEngine;


public class showAD : MonoBehaviour
{
	public GameObject[] reklamy;


	void Start ()
	{	
	
	}
	
    public void showAd()
    {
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
		
		
		int think = PlayerPrefs.GetInt("ad");
		if(think==0)
		{
			reklamy[think].GetComponent<UnityAdsPlay>().ShowUnityAd();
		}
		
		else
			if(think==1)
		{
			reklamy[think].GetComponent<Applovin_example>().showAddFullScreen();
		}
		
		else
			if(think==2)
		{
			reklamy[think].GetComponent<ChartBoostC>().ShowCharboostAd();
		}




		
		
		think++;
		
		
		if(think>2)
		{
			think=0;
		}
		
		
		PlayerPrefs.SetInt("ad",think);
		


	}
	
	
	void toNormal()
	{
	}
	
	
}
