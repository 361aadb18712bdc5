/*
 * Shows which achievements a chosen save slot has unlocked. PrepareSavedGames loads all five slots
 * into the static IS_SaveLoad fields and labels each slot button with the saved player name. A
 * slot click then copies that slot's unlocked flags into the AchievementsHandler, opens the
 * achievements menu, has AchievementsShowHelper redraw the locks from those flags, and hides this
 * panel. PrepareSavedGames must run before any click, since the clicks read the savedGame fields
 * it fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsShowHandler : MonoBehaviour {

	/// <summary>
	/// Its achievements list sets how many flags each slot click copies; the helper reads its own
	/// handler's flags, so both should reference the same handler.
	/// </summary>
	public AchievementsHandler handler;
	/// <summary>
	/// Used only as a gate: when unset, PrepareSavedGames loads nothing and leaves the labels as
	/// they are.
	/// </summary>
	public IS_MainMenu mainMenu;
	public AchievementsShowHelper achievementsShowHelper;

	public GameObject achievementsMenu;

	public Text text_loadSlot_01;
	public Text text_loadSlot_02;
	public Text text_loadSlot_03;
	public Text text_loadSlot_04;
	public Text text_loadSlot_05;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Click_slot_01()
	{
		// Index i pairs each achievement with the same position in the slot's saved unlocked
		// array, which must hold at least as many entries. With no save in slot 1 the &&
		// short-circuits, so every achievement becomes locked.
		for(int i = 0; i < handler.achievements.Count; i++)
		{
			handler.achievements[i].unlocked = IS_SaveLoad.savedGame_01 != null && IS_SaveLoad.savedGame_01.achievements.unlocked[i];
		}
		
		// The flags are written before SetLockedUnlocked runs, because it reads them to decide
		// which lock overlays to show.
		achievementsMenu.SetActive(true);
		achievementsShowHelper.SetLockedUnlocked();
		
		gameObject.SetActive(false);
	}

	public void Click_slot_02()
	{
		for(int i = 0; i < handler.achievements.Count; i++)
		{
			handler.achievements[i].unlocked = IS_SaveLoad.savedGame_02 != null && IS_SaveLoad.savedGame_02.achievements.unlocked[i];
		}
		
		achievementsMenu.SetActive(true);
		achievementsShowHelper.SetLockedUnlocked();
		
		gameObject.SetActive(false);
	}

	public void Click_slot_03()
	{
		for(int i = 0; i < handler.achievements.Count; i++)
		{
			handler.achievements[i].unlocked = IS_SaveLoad.savedGame_03 != null && IS_SaveLoad.savedGame_03.achievements.unlocked[i];
		}
		
		achievementsMenu.SetActive(true);
		achievementsShowHelper.SetLockedUnlocked();
		
		gameObject.SetActive(false);
	}

	public void Click_slot_04()
	{
		for(int i = 0; i < handler.achievements.Count; i++)
		{
			handler.achievements[i].unlocked = IS_SaveLoad.savedGame_04 != null && IS_SaveLoad.savedGame_04.achievements.unlocked[i];
		}
		
		achievementsMenu.SetActive(true);
		achievementsShowHelper.SetLockedUnlocked();
		
		gameObject.SetActive(false);
	}

	public void Click_slot_05()
	{
		for(int i = 0; i < handler.achievements.Count; i++)
		{
			handler.achievements[i].unlocked = IS_SaveLoad.savedGame_05 != null && IS_SaveLoad.savedGame_05.achievements.unlocked[i];
		}
		
		achievementsMenu.SetActive(true);
		achievementsShowHelper.SetLockedUnlocked();
		
		gameObject.SetActive(false);
	}

	public void PrepareSavedGames()
	{
		if(mainMenu != null)
		{
			IS_SaveLoad.Load_Slot_01();
			IS_SaveLoad.Load_Slot_02();
			IS_SaveLoad.Load_Slot_03();
			IS_SaveLoad.Load_Slot_04();
			IS_SaveLoad.Load_Slot_05();
			
			// A missing save and a null name both fall back to the placeholder; an empty name
			// still shows as an empty label.
			if(IS_SaveLoad.savedGame_01 != null && IS_SaveLoad.savedGame_01.gameStatistics.playerName != null){
				text_loadSlot_01.text = IS_SaveLoad.savedGame_01.gameStatistics.playerName;
			}
			else
			{
				text_loadSlot_01.text = "not saved yet";
			}
			
			if(IS_SaveLoad.savedGame_02 != null && IS_SaveLoad.savedGame_02.gameStatistics.playerName != null){
				text_loadSlot_02.text = IS_SaveLoad.savedGame_02.gameStatistics.playerName;
			}
			else
			{
				text_loadSlot_02.text = "not saved yet";
			}
			
			if(IS_SaveLoad.savedGame_03 != null && IS_SaveLoad.savedGame_03.gameStatistics.playerName != null){
				text_loadSlot_03.text = IS_SaveLoad.savedGame_03.gameStatistics.playerName;
			}
			else
			{
				text_loadSlot_03.text = "not saved yet";
			}
			
			if(IS_SaveLoad.savedGame_04 != null && IS_SaveLoad.savedGame_04.gameStatistics.playerName != null){
				text_loadSlot_04.text = IS_SaveLoad.savedGame_04.gameStatistics.playerName;
			}
			else
			{
				text_loadSlot_04.text = "not saved yet";
			}
			
			if(IS_SaveLoad.savedGame_05 != null && IS_SaveLoad.savedGame_05.gameStatistics.playerName != null){
				text_loadSlot_05.text = IS_SaveLoad.savedGame_05.gameStatistics.playerName;
			}
			else
			{
				text_loadSlot_05.text = "not saved yet";
			}
			
		}
	} //void AchievementsShowHandler PrepareSavedGames()
}
