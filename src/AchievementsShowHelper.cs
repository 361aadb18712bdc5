/*
 * Shows or hides a lock overlay for each achievement from the handler's unlocked flags, and
 * returns to the start menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsShowHelper : MonoBehaviour {

	public List<GameObject> locked_GameObjects;
	public AchievementsHandler handler;

	public GameObject startMenu;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void SetLockedUnlocked()
	{
		// The loop runs over the overlays, so handler.achievements needs at least
		// locked_GameObjects.Count entries.
		for (int i = 0; i < locked_GameObjects.Count; i++)
		{
			if(handler.achievements[i].unlocked){
				locked_GameObjects[i].SetActive(false);
			}
			else{
				locked_GameObjects[i].SetActive(true);
			}
				
		}
	}

	public void Click_Back()
	{
		startMenu.SetActive(true);
		gameObject.SetActive(false);
	}
}
