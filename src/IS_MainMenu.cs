/*
 * Moves game state between the running scene, the static IS_Game.current snapshot and the numbered
 * save slots in IS_SaveLoad. SaveGameOnNewGame writes a nearly empty snapshot that holds only a
 * player name and a world. SaveGame walks the finder components and named scene objects to capture
 * everything that IS_Gameplay.StartGame later restores. The two load methods make a slot's
 * snapshot current and load its world scene; which one is called decides the scene name and
 * whether IS_Gameplay treats the load as a restore.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class IS_MainMenu : MonoBehaviour {

	[Header("What was the last clicked NEW GAME?")]
	public bool isNewGame;
	
	public IS_ItemsDropsFinder itemDropsFinder;
	public IS_PhysicalStoragesFinder physicalStoragesFinder;
	public IS_BuildablesFinder buildablesFinder;
	public IS_TemperaturesFinder temperaturesFinder;
	public IS_AIsFinder aisFinder;
	public IS_DaytimeFinder daytimeFinder;
	public IS_PlayerFinder playerFinder;
	public DS_Player playerStatsFinder;
	public AchievementsHandler achievementsFinder;
	public GameStatistics gameStatistics;
	public IS_BulletsLeftFinder bulletsFinder;
	public IS_ItemsStorage storage;
	public IS_Gameplay gameplay;
	public Menu currentMenu;
	public string whatLevelLoad;

	public enum Menu{
		MainMenu,
		NewGame,
		Continue
	}

	void Update () {
	
	}

	/// <summary>
	/// Slot 0 maps to a separate start-game save. IDs outside 0 to 5 build the snapshot in
	/// IS_Game.current but call no save method.
	/// </summary>
	public void SaveGameOnNewGame(int slotID, string playerName, string worldSceneName){
		IS_Game.current = new IS_Game ();

		IS_Game.current.gameStatistics.playerName = playerName;
		IS_Game.current.worldID.worldName = worldSceneName;


			if(slotID == 0)
		IS_SaveLoad.Save_Slot_StartGame ();
			else if(slotID == 1)
				IS_SaveLoad.Save_Slot_01 ();
			else if(slotID == 2)
				IS_SaveLoad.Save_Slot_02 ();
			else if(slotID == 3)
				IS_SaveLoad.Save_Slot_03 ();
			else if(slotID == 4)
				IS_SaveLoad.Save_Slot_04 ();
			else if(slotID == 5)
				IS_SaveLoad.Save_Slot_05 ();
	}

	/// <summary>
	/// Always starts from a new IS_Game, so nothing from an earlier snapshot carries over, and each
	/// section then replaces or appends to one package. Slot 0 is not matched below, so calling
	/// this with 0 only refreshes IS_Game.current.
	/// </summary>
	public void SaveGame (int slotID) {
		IS_Game.current = new IS_Game ();

		//SAVE ALL THINGS
		playerFinder.FindAll ();
		// Each found player is saved with its position, Euler rotation, character ID and health,
		// which are the fields StartGame reads back.
		for (int i=0; i<playerFinder.characters.Count; i++) {
			IS_Game.current.players.Add (new IS_PlayerSavePackage (
				playerFinder.characters [i].player.transform.position.x,playerFinder.characters [i].player.transform.position.y,playerFinder.characters [i].player.transform.position.z,
				playerFinder.characters[i].player.transform.rotation.eulerAngles.x,playerFinder.characters[i].player.transform.rotation.eulerAngles.y,playerFinder.characters[i].player.transform.rotation.eulerAngles.z
				,playerFinder.characters[i].player.GetComponent<DS_Player>().characterID
				,playerFinder.characters[i].player.GetComponent<DS_Player>().health));
		}

		//INVENTORY SAVING...
		storage = GameObject.Find ("InventoryStorage").GetComponent<IS_ItemsStorage> ();

		// Slot item IDs are stored in slot order, which IS_Gameplay relies on when it feeds them
		// back slot by slot.
		for (int i=0; i<storage.itemPlaces.Count; i++) {
			IS_Game.current.inventoryStorage.itemsIDs.Add (storage.itemPlaces [i].itemID);
		}

		//NAJDE ITEM DROPS, NASLEDNE SA ICH NAUKLADA SO VSETKYMI DOLEZITYMI VECAMI
		itemDropsFinder.FindAllItemDrops ();
		for (int i=0; i<itemDropsFinder.itemDrops.Count; i++) {
			// Null entries in the finder's list are skipped, so the saved drop count can be lower
			// than the finder's count.
			if(itemDropsFinder.itemDrops[i]!=null)
			IS_Game.current.itemDrops.Add (new IS_ItemDropSavingPackage (itemDropsFinder.itemDrops[i].itemID,itemDropsFinder.itemDrops[i].gameObject.transform.position.x,
			                                                              itemDropsFinder.itemDrops[i].gameObject.transform.position.y,itemDropsFinder.itemDrops[i].gameObject.transform.position.z,
			                                                              itemDropsFinder.itemDrops[i].transform.rotation.eulerAngles.x,itemDropsFinder.itemDrops[i].transform.rotation.eulerAngles.y,
			                                                              	itemDropsFinder.itemDrops[i].transform.rotation.eulerAngles.z		));
		}

		//NAJDE PHYSICAL STORAGES, NASLEDNE SA ICH NAUKLADA SO VSETKYMI DOLEZITYMI VECAMI
		physicalStoragesFinder.FindAllPhysicalStorages ();
		for (int i=0; i<physicalStoragesFinder.physicalStorages.Count; i++) {
			IS_Game.current.physicalStorages.Add (new IS_StorageSavePackage (physicalStoragesFinder.physicalStorages [i].itemsIDs,physicalStoragesFinder.physicalStorages[i].storageType
			                                                                 ,physicalStoragesFinder.physicalStorages[i].storageLookType,physicalStoragesFinder.physicalStorages[i].gameObject.transform.position.x
			                                                              ,physicalStoragesFinder.physicalStorages[i].gameObject.transform.position.y,physicalStoragesFinder.physicalStorages[i].gameObject.transform.position.z,
			                                                              physicalStoragesFinder.physicalStorages[i].transform.rotation.eulerAngles.x,physicalStoragesFinder.physicalStorages[i].transform.rotation.eulerAngles.y,
			                                                              physicalStoragesFinder.physicalStorages[i].transform.rotation.eulerAngles.z));
		}

		//NAJDE BUILDABLES NASLEDNE SA ICH NAUKLADA VSETKYMI DOLEZITYMI VECAMI
		buildablesFinder.FindAll ();
		for (int i=0; i<buildablesFinder.buildables.Count; i++) {
			IS_Game.current.buildables.Add (new IS_BuildableSavePackage (buildablesFinder.buildables [i].buildableID,buildablesFinder.buildables[i].transform.position.x
			                                                              ,buildablesFinder.buildables[i].transform.position.y,buildablesFinder.buildables[i].transform.position.z,
			                                                              buildablesFinder.buildables[i].transform.rotation.eulerAngles.x,buildablesFinder.buildables[i].transform.rotation.eulerAngles.y,
			                                                              buildablesFinder.buildables[i].transform.rotation.eulerAngles.z));
		}

		//AIsFinder ulozi pozicie ostatnych postav (AIcko)
		aisFinder.FindAll ();
		// Each AI is saved with its character ID, which StartGame later uses as the index into
		// aisPrefabs.
		for (int i=0; i<aisFinder.characters.Count; i++) {
			IS_Game.current.AIs.Add (new IS_AiSavePackage (aisFinder.characters[i].transform.position.x
			                                                              ,aisFinder.characters[i].transform.position.y,aisFinder.characters[i].transform.position.z,
			                                                              aisFinder.characters[i].transform.rotation.eulerAngles.x,aisFinder.characters[i].transform.rotation.eulerAngles.y,
			                                                              	aisFinder.characters[i].transform.rotation.eulerAngles.z,aisFinder.characters[i].characterID,
			                                                               	aisFinder.characters[i].health));
		}

		//DAYTIME
		daytimeFinder.FindAll ();
		// daytimeFinder.FindAll must leave dayNightCycle set before this read.
		IS_Game.current.daytime = new IS_DaytimeSavePackage (daytimeFinder.dayNightCycle.currentTime);

		//ACHIEVEMENTS
		achievementsFinder = GameObject.Find ("Canvas_Achievements").GetComponent<AchievementsHandler> ();

		// Flags are saved by index in the handler's order, one per achievement, which is the same
		// order IS_Gameplay uses to restore them.
		List<bool> tempAch = new List<bool> ();

		for (int i=0; i<achievementsFinder.achievements.Count; i++) {
			tempAch.Add(achievementsFinder.achievements[i].unlocked);
		}

		IS_Game.current.achievements = new IS_AchievementsSavePackage (tempAch);

		//PLAYER STATS
		playerStatsFinder = GameObject.Find ("PlayerController").GetComponent<DS_Player> ();

		// Health, hunger and hydration come from the object named PlayerController, not from the
		// player found by playerFinder above.
		IS_Game.current.playerStats = new IS_PlayerStatsSavePackage (playerStatsFinder.health,
		                                                           playerStatsFinder.hunger, playerStatsFinder.hydration);
		//GAME STATISTICS
		gameStatistics = GameObject.Find ("GameStatistics").GetComponent<GameStatistics>();

		// Every counter is passed by position in this order, while StartGame copies them back
		// field by field by name.
		IS_Game.current.gameStatistics = new IS_GameStatisticsSavePackage (gameStatistics.zombiesKilled,gameStatistics.itemsPicked,gameStatistics.itemsDropped,
		                                                                 gameStatistics.buildablesBuilded,gameStatistics.shotsShooted,gameStatistics.timesJumped,
		                                                                 gameStatistics.itemsCrafted,gameStatistics.hitsHitted,gameStatistics.distanceWalked,
		                                                                 gameStatistics.distanceRan,gameStatistics.healthLost,gameStatistics.hungerLost,
		                                                                 gameStatistics.hydrationLost,gameStatistics.timePlayed,gameStatistics.playerName);

		//BULLETS
		bulletsFinder.FIndAll ();
		// Both ammo lists come from the components that bulletsFinder located. The constructor
		// takes bullets left first, then loaded clips.
		IS_Game.current.bullets = new IS_BulletsSavePackage (bulletsFinder.bulletsStorage.bulletsLeft,bulletsFinder.bulletsLoaded.loadedClips);
		// The world is saved without the _NewGame suffix. Saving from a scene called
		// Forest_NewGame stores Forest, and LoadGame appends the suffix back. When isNewGame is
		// set, whatLevelLoad is stored instead.
		if (isNewGame) {
						IS_Game.current.worldID.worldName = whatLevelLoad;
				} else {
						IS_Game.current.worldID.worldName = Application.loadedLevelName.Replace ("_NewGame", "");
				}

		// As in the other slot switches, an unmatched ID such as 0 or 6 calls no save method.
		if(slotID == 1)
			IS_SaveLoad.Save_Slot_01();
		else if(slotID == 2)
			IS_SaveLoad.Save_Slot_02 ();
		else if(slotID == 3)
			IS_SaveLoad.Save_Slot_03 ();
		else if(slotID == 4)
			IS_SaveLoad.Save_Slot_04 ();
		else if(slotID == 5)
			IS_SaveLoad.Save_Slot_05 ();
			
	}

	/// <summary>
	/// Reads nothing from storage; it takes whatever snapshot IS_SaveLoad already holds for the
	/// slot, such as the one SaveGameOnNewGame just stored, and loads the world by its bare name.
	/// newGame is not changed here, so IS_Gameplay follows whatever value that preference already
	/// holds.
	/// </summary>
	public void LoadGameOnNewGame(int slotID){
		//LOAD ALL THINGS
		if(slotID == 0){
			IS_Game.current = IS_SaveLoad.temp_StartGame;
			Application.LoadLevel (IS_Game.current.worldID.worldName);}
			else if(slotID == 1){
			IS_Game.current = IS_SaveLoad.savedGame_01;
			Application.LoadLevel (IS_Game.current.worldID.worldName);}
			else if(slotID == 2){
						IS_Game.current = IS_SaveLoad.savedGame_02;
						Application.LoadLevel (IS_Game.current.worldID.worldName);}
			else if(slotID == 3){
						IS_Game.current = IS_SaveLoad.savedGame_03;
						Application.LoadLevel (IS_Game.current.worldID.worldName);}
			else if(slotID == 4){
						IS_Game.current = IS_SaveLoad.savedGame_04;
						Application.LoadLevel (IS_Game.current.worldID.worldName);}
			else if(slotID == 5){
						IS_Game.current = IS_SaveLoad.savedGame_05;
						Application.LoadLevel (IS_Game.current.worldID.worldName);}
	}

	/// <summary>
	/// Sets newGame to 0 first so that IS_Gameplay.Awake hides the scene's own player and StartGame
	/// restores the snapshot. Each slot is read from storage before it is made current, and the
	/// scene loaded is the saved world name plus _NewGame.
	/// </summary>
	public void LoadGame (int slotID) {
		PlayerPrefs.SetInt ("newGame", 0);
		//LOAD ALL THINGS
		if(slotID == 1){
			IS_SaveLoad.Load_Slot_01();
			IS_Game.current = IS_SaveLoad.savedGame_01;
			Application.LoadLevel (IS_Game.current.worldID.worldName+"_NewGame");}
		else if(slotID == 2){
			IS_SaveLoad.Load_Slot_02();
			IS_Game.current = IS_SaveLoad.savedGame_02;
			Application.LoadLevel (IS_Game.current.worldID.worldName + "_NewGame");}
		else if(slotID == 3){
			IS_SaveLoad.Load_Slot_03();
			IS_Game.current = IS_SaveLoad.savedGame_03;
			Application.LoadLevel (IS_Game.current.worldID.worldName + "_NewGame");}
		else if(slotID == 4){
			IS_SaveLoad.Load_Slot_04();
			IS_Game.current = IS_SaveLoad.savedGame_04;
			Application.LoadLevel (IS_Game.current.worldID.worldName + "_NewGame");}
		else if(slotID == 5){
			IS_SaveLoad.Load_Slot_05();
			IS_Game.current = IS_SaveLoad.savedGame_05;
			Application.LoadLevel (IS_Game.current.worldID.worldName + "_NewGame");}

	}
}
