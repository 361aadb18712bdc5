/*
 * Drives the start menu by switching panels on and off in response to button clicks. Start seeds
 * default settings on the first run and copies the saved settings into the sliders, which
 * backSettings writes back when leaving settings. Update mirrors the name field into enteredName
 * while the name panel is open, and the new-game methods pass that name to IS_MainMenu, which
 * saves and then loads slot 0. The load and achievements views fill their slot labels from the
 * static IS_SaveLoad save slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartMenuHandler : MonoBehaviour {
	
	public GameObject startMenu;
	public GameObject newGameEnterName;
	public GameObject newGameChooseWorld;
	public GameObject loadGame;
	public GameObject achievements;
	public GameObject loading;
	public GameObject settings;
	public IS_MainMenu mainMenuForLoading;
	/// <summary>
	/// Slider 0 holds sensitivity, 1 line of sight and 2 difficulty, so at least three are needed.
	/// </summary>
	public Slider[] slidery;
	public Vector3 abcd;
	public bool Amazon;

	//new game enter name
	public Text text_newGameEnterName;
	public string enteredName;

	//LoadGameList
	public Text text_loadSlot_01;
	public Text text_loadSlot_02;
	public Text text_loadSlot_03;
	public Text text_loadSlot_04;
	public Text text_loadSlot_05;

	//achievementsShowHandler
	public AchievementsShowHandler achievementsShowHandler;

	// Use this for initialization
	void Start () {
		// When the flag is set, Start asks Unity to load the alternative start menu scene.
		if(Amazon){ Application.LoadLevel("StartMenu_amazon"); }

		//save data
		if(!PlayerPrefs.HasKey ("ad")){
			PlayerPrefs.SetInt ("ad", 0);
			PlayerPrefs.SetFloat ("sensitivity",2f);
			PlayerPrefs.SetFloat ("lineOfSight",1f);
			PlayerPrefs.SetFloat ("Difficulty",0f);
		}
		slidery [0].value = PlayerPrefs.GetFloat ("sensitivity");
		slidery [1].value = PlayerPrefs.GetFloat ("lineOfSight");
		slidery [2].value = PlayerPrefs.GetFloat ("Difficulty");

		// Sets time to normal speed, whatever value it had on entering this scene.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Copied every frame so Click_EnteredName sees the latest typed text.
		if(newGameEnterName.activeSelf){
			enteredName = text_newGameEnterName.text;
		}

	}

	public void Click_NewGame()
	{
		startMenu.SetActive (false);
		newGameEnterName.SetActive (true);
	}

	public void Click_EnteredName()
	{
		// An empty name leaves the name panel open and does nothing.
		if(enteredName.Length > 0){
			newGameEnterName.SetActive(false);
			startMenu.SetActive(false);
			newGameChooseWorld.SetActive(true);
		}

	}

	public void Click_LoadGame()
	{


		startMenu.SetActive (false);
		loadGame.SetActive (true);



		// Same labelling as AchievementsShowHandler.PrepareSavedGames, written into this panel's
		// own slot texts; the panel is shown even when this loading step is skipped.
		if(mainMenuForLoading != null)
		{
			IS_SaveLoad.Load_Slot_01();
			IS_SaveLoad.Load_Slot_02();
			IS_SaveLoad.Load_Slot_03();
			IS_SaveLoad.Load_Slot_04();
			IS_SaveLoad.Load_Slot_05();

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



	}

	public void StartNewGame_ForestWorld()
	{
		// The world buttons differ only in the world label passed along; each writes slot 0, then
		// loads slot 0 and shows the loading panel.
		PlayerPrefs.SetInt ("newGame", 1);
		mainMenuForLoading.SaveGameOnNewGame (0, enteredName, "Forest_NewGame");
		mainMenuForLoading.LoadGameOnNewGame (0);
		loading.SetActive (true);
	}

	public void StartNewGame_AlwaysWinterLand()
	{
		PlayerPrefs.SetInt ("newGame", 1);
		mainMenuForLoading.SaveGameOnNewGame (0, enteredName, "AlwaysWinterLand_NewGame");
		mainMenuForLoading.LoadGameOnNewGame (0);
		loading.SetActive (true);
	}

	public void StartNewGame_CartoonLowPolyForest()
	{
		PlayerPrefs.SetInt ("newGame", 1);
		mainMenuForLoading.SaveGameOnNewGame (0, enteredName, "CartoonLowPolyForest_NewGame");
		mainMenuForLoading.LoadGameOnNewGame (0);
		loading.SetActive (true);
	}

	public void StartNewGame_Mobile()
	{
		PlayerPrefs.SetInt ("newGame", 1);
		mainMenuForLoading.SaveGameOnNewGame (0, enteredName, "Military_NewGame");
		mainMenuForLoading.LoadGameOnNewGame (0);
		loading.SetActive (true);
	}

	public void Click_Achievements()
	{
		startMenu.SetActive (false);
		achievements.SetActive (true);
		achievementsShowHandler.PrepareSavedGames ();
	}

	public void Click_Quit()
	{
		Application.Quit();
	}

	//settings
	public void toSettings () {
		startMenu.SetActive (false);
		settings.SetActive (true);
	}
	
	public void backSettings() {
		startMenu.SetActive (true);
		settings.SetActive (false);
		// Slider changes are saved only when this method runs.
		PlayerPrefs.SetFloat ("sensitivity", slidery [0].value);
		PlayerPrefs.SetFloat ("lineOfSight", slidery [1].value);
		PlayerPrefs.SetFloat ("Difficulty", slidery[2].value);
	}
//end settings

	public void rate () {
		// The store page that opens depends on the current scene name; any other scene opens
		// nothing.
		if(Application.loadedLevelName == "StartMenu"){
			Application.OpenURL("market://details?id=com.BravoVio.survivalcraft");
		}
		if(Application.loadedLevelName == "StartMenu_amazon"){
			Application.OpenURL("http://www.amazon.com/gp/product/B0127JML26");
		}

	}
	
	public void moreGames() {
		if(Application.loadedLevelName == "StartMenu"){
			Application.OpenURL("market://search?q=pub:WelneTra");
		}
		if(Application.loadedLevelName == "StartMenu_amazon"){
			Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=BravoVio&node=2350149011");
		}
	}
	
	public void TaptoFPS () {
		if(Application.loadedLevelName == "StartMenu"){
			Application.OpenURL("market://details?id=com.BravoVio.FPSpyro");
		}
		if(Application.loadedLevelName == "StartMenu_amazon"){
			Application.OpenURL("http://www.amazon.com/gp/product/B013MGHTTS");
		}
	}
	
	public void TaptoCraft () {
		// Unlike the other link methods, this opens the same link in every scene.
		Application.OpenURL("market://details?id=com.BravoVio.CraftBuilder");
	}

	public void Click_Back()
	{
		// The settings and loading panels are left untouched by this back action.
		startMenu.SetActive (true);
		newGameEnterName.SetActive (false);
		newGameChooseWorld.SetActive (false);
		loadGame.SetActive (false);
		achievements.SetActive (false);
	}
}
