/*
 * Rebuilds a scene from the snapshot in IS_Game.current once the scene has loaded. Awake reads the
 * newGame player preference to decide whether the scene's own player object stays active and
 * whether this is a fresh start. The first Update then runs one of two paths: StarGameWithName
 * copies only the player name, while StartGame spawns the saved characters, players, drops,
 * storages and buildables and pushes saved values into the day cycle, inventory, stats,
 * achievements, statistics and ammo. StartGame needs IS_Game.current to be set before the scene
 * loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class IS_Gameplay : MonoBehaviour {

	[Header("Is New Game?")]
	public bool isNewGame;

	[Header("Prefabs")]
	public GameObject itemDropPrefab;
	public GameObject physicalStoragePrefab;
	public BS_BuildablesDatabase buildablesDatabase;
	public IS_ItemsStorage inventoryStorage;
	public GameObject temperatureReceiverPrefab;
	public GameObject temperatureSourcePrefab;
	public List<GameObject> aisPrefabs;
	public List<GameObject> playersPrefabs;
	public GameObject temperaturesGlobalHandler;
	public DS_Player playerStats;
	public GameStatistics gameStatistics;
	public DS_BulletsStorage bulletsStorage;
	public DS_RangedHandler bulletsLoaded;
	public AchievementsHandler achievementsHandler;
	public GameObject hrac;

	private GameObject tempPlayer;

	/// <summary>
	/// Set again in Start and cleared after the first Update, so the restore runs once per scene
	/// load, after Awake and Start.
	/// </summary>
	private bool firstUpdate = true;

	void Awake () {
		// Menu scenes are skipped. In any other scene a stored newGame of 0, which LoadGame sets,
		// hides the scene's own player object because StartGame spawns the saved player instead;
		// any other value keeps that object and marks a fresh start.
		if (Application.loadedLevelName != "StartMenu" && Application.loadedLevelName != "StartMenu_amazon") {
			if (PlayerPrefs.GetInt("newGame") == 0){
				print ("hrac");
				hrac.SetActive(false);
				isNewGame = false;} else{				print ("hrac_else");
				hrac.SetActive(true);
				isNewGame = true;}
		}
			
		}

	void Start () {
		firstUpdate = true;
	}

	void Update () {
		//MAKE SURE, THAT AFTER DONE LOADING UPDATE THINGS
		if (firstUpdate && !isNewGame) {
			StartGame ();
			firstUpdate = false;
		}
		if (firstUpdate && isNewGame) {
			StarGameWithName();
			firstUpdate = false;
		}
	}

	/// <summary>
	/// On a fresh start only the player name carried in the snapshot reaches the scene's
	/// GameStatistics. The null checks allow a missing snapshot, but GameObject.Find must still
	/// return an object.
	/// </summary>
	public void StarGameWithName(){
		gameStatistics = GameObject.Find("GameStatistics").GetComponent<GameStatistics>();
		if (gameStatistics != null && IS_Game.current != null) {
			gameStatistics.playerName = IS_Game.current.gameStatistics.playerName;
		}
	}

	/// <summary>
	/// Each loop instantiates from a prefab list indexed by a saved ID, so saved IDs must be valid
	/// indexes into aisPrefabs, playersPrefabs, the item database and prefabsReal. Saved Euler
	/// angles are turned back into a rotation before each object is placed.
	/// </summary>
	public void StartGame(){
		for (int i=0; i<IS_Game.current.AIs.Count; i++) {
			Quaternion rotation1 = new Quaternion ();
			rotation1.eulerAngles = new Vector3 (IS_Game.current.AIs[i].rotX, IS_Game.current.AIs[i].rotY, IS_Game.current.AIs[i].rotZ); 
			GameObject temp_object = Instantiate (aisPrefabs[IS_Game.current.AIs[i].aiID],new Vector3(IS_Game.current.AIs[i].posX, IS_Game.current.AIs[i].posY, IS_Game.current.AIs[i].posZ),rotation1);
			temp_object.GetComponent<AI_Character> ().health = IS_Game.current.AIs [i].health;
			temp_object.GetComponent<AI_Character> ().characterID = IS_Game.current.AIs [i].aiID;
		}

		for (int i=0; i<IS_Game.current.players.Count; i++) {
			Quaternion rotation1 = new Quaternion ();
			rotation1.eulerAngles = new Vector3 (IS_Game.current.players[i].rotX, IS_Game.current.players[i].rotY, IS_Game.current.players[i].rotZ); 
			// The player prefab is spawned at its default pose, and the saved position and
			// rotation are then applied to the inner player object reached through
			// IS_PlayerAndInventory.
			GameObject temp_object = Instantiate (playersPrefabs[IS_Game.current.players[i].playerID]);
			temp_object.GetComponentInChildren<IS_PlayerAndInventory> ().player.transform.rotation = rotation1;
			temp_object.GetComponentInChildren<IS_PlayerAndInventory> ().player.transform.position = new Vector3 (IS_Game.current.players [i].posX, IS_Game.current.players [i].posY, IS_Game.current.players [i].posZ);
			temp_object.GetComponentInChildren<IS_PlayerAndInventory> ().player.GetComponent<DS_Player> ().health = IS_Game.current.players [i].health;
			temp_object.GetComponentInChildren<IS_PlayerAndInventory> ().player.GetComponent<DS_Player> ().characterID = IS_Game.current.players [i].playerID;
			// Only the last saved player is kept. The inventory, stats and ammo steps below all
			// read from it, so at least one saved player is required.
			tempPlayer = temp_object;
		}
		FindObjectOfType<WS_DayNightCycle> ().GetComponent<WS_DayNightCycle> ().currentTime = IS_Game.current.daytime.daytime;
		// The inventory must be taken from the spawned player before the drop loop runs, because
		// that loop looks up drop prefabs in this storage's database.
		inventoryStorage = tempPlayer.GetComponentInChildren<IS_PlayerAndInventory> ().inventoryStorage;

		// The loop runs over the scene's slot count, not the saved list, so the saved itemsIDs
		// must hold at least as many entries. With 20 slots and 18 saved IDs, reading index 18
		// throws.
		for (int i=0; i<inventoryStorage.itemPlaces.Count;i++) {
			inventoryStorage.itemPlaces[i].GetItem (IS_Game.current.inventoryStorage.itemsIDs[i]);
		}

		for (int i=0; i<IS_Game.current.itemDrops.Count; i++) {
			Quaternion rotation1 = new Quaternion ();
			rotation1.eulerAngles = new Vector3 (IS_Game.current.itemDrops[i].rotX, IS_Game.current.itemDrops[i].rotY, IS_Game.current.itemDrops[i].rotZ); 
			GameObject temp_object = Instantiate (inventoryStorage.database.items[IS_Game.current.itemDrops[i].itemID].itemPrefab,new Vector3(IS_Game.current.itemDrops[i].posX, IS_Game.current.itemDrops[i].posY, IS_Game.current.itemDrops[i].posZ),rotation1);
			temp_object.GetComponent<IS_ItemDrop> ().itemID = IS_Game.current.itemDrops [i].itemID;
			temp_object.GetComponent<IS_ItemDrop> ().UpdateGraphics ();
		}

		for (int i=0; i<IS_Game.current.physicalStorages.Count; i++) {
			Quaternion rotation1 = new Quaternion ();
			rotation1.eulerAngles = new Vector3 (IS_Game.current.physicalStorages[i].rotX, IS_Game.current.physicalStorages[i].rotY, IS_Game.current.physicalStorages[i].rotZ); 
			GameObject temp_object = Instantiate (physicalStoragePrefab,new Vector3(IS_Game.current.physicalStorages[i].posX, IS_Game.current.physicalStorages[i].posY, IS_Game.current.physicalStorages[i].posZ),rotation1);
			temp_object.GetComponent<IS_ItemsStoragePhysical> ().itemsIDs = IS_Game.current.physicalStorages [i].itemsIDs;
			temp_object.GetComponent<IS_ItemsStoragePhysical> ().storageLookType = IS_Game.current.physicalStorages [i].storageLookType;
			temp_object.GetComponent<IS_ItemsStoragePhysical> ().storageType = IS_Game.current.physicalStorages [i].storageType;
		}

		// The buildables database is found by the object name BuildingSystemDatabase, and the
		// result overwrites the inspector field.
		buildablesDatabase = GameObject.Find ("BuildingSystemDatabase").GetComponent<BS_BuildablesDatabase> ();

		for (int i=0; i<IS_Game.current.buildables.Count; i++) {
			Quaternion rotation1 = new Quaternion ();
			rotation1.eulerAngles = new Vector3 (IS_Game.current.buildables[i].rotX, IS_Game.current.buildables[i].rotY, IS_Game.current.buildables[i].rotZ); 
			GameObject temp_object = Instantiate (buildablesDatabase.prefabsReal[IS_Game.current.buildables[i].buildableID],new Vector3(IS_Game.current.buildables[i].posX, IS_Game.current.buildables[i].posY, IS_Game.current.buildables[i].posZ),rotation1);
			temp_object.GetComponent<BS_Buildable>().buildableID = IS_Game.current.buildables[i].buildableID;
		}

		playerStats = tempPlayer.GetComponentInChildren<IS_PlayerAndInventory> ().player.GetComponent<DS_Player>();

		// These global stats are written after the per-player health set above, so for the kept
		// player the value from playerStats wins.
		playerStats.health = IS_Game.current.playerStats.health;
		playerStats.hunger = IS_Game.current.playerStats.hunger;
		playerStats.hydration = IS_Game.current.playerStats.hydration;

		achievementsHandler = GameObject.Find ("Canvas_Achievements").GetComponent<AchievementsHandler> ();

		// Unlocked flags are restored by position. The handler's achievement order must therefore
		// match the order saved by IS_MainMenu.SaveGame, and the handler must hold at least as
		// many entries as the saved list.
		for (int i=0; i<IS_Game.current.achievements.unlocked.Count; i++) {
			achievementsHandler.achievements[i].unlocked = IS_Game.current.achievements.unlocked[i];
		}

		gameStatistics = GameObject.Find ("GameStatistics").GetComponent<GameStatistics> ();

		gameStatistics.zombiesKilled = IS_Game.current.gameStatistics.zombiesKilled;
		gameStatistics.itemsPicked = IS_Game.current.gameStatistics.itemsPicked;
		gameStatistics.itemsDropped= IS_Game.current.gameStatistics.itemsDropped;
		gameStatistics.buildablesBuilded= IS_Game.current.gameStatistics.buildablesBuilded;
		gameStatistics.shotsShooted= IS_Game.current.gameStatistics.shotsShooted;
		gameStatistics.timesJumped= IS_Game.current.gameStatistics.timesJumped;
		gameStatistics.itemsCrafted= IS_Game.current.gameStatistics.itemsCrafted;
		gameStatistics.hitsHitted= IS_Game.current.gameStatistics.hitsHitted;
		gameStatistics.distanceWalked= IS_Game.current.gameStatistics.distanceWalked;
		gameStatistics.distanceRan= IS_Game.current.gameStatistics.distanceRan;
		gameStatistics.healthLost= IS_Game.current.gameStatistics.healthLost;
		gameStatistics.hungerLost= IS_Game.current.gameStatistics.hungerLost;
		gameStatistics.hydrationLost= IS_Game.current.gameStatistics.hydrationLost;
		gameStatistics.timePlayed= IS_Game.current.gameStatistics.timePlayed;
		gameStatistics.playerName= IS_Game.current.gameStatistics.playerName;

		bulletsLoaded = tempPlayer.GetComponentInChildren<IS_PlayerAndInventory>().player.GetComponentInChildren<DS_RangedHandler> ();
		bulletsStorage = tempPlayer.GetComponentInChildren<IS_PlayerAndInventory>().player.GetComponentInChildren<DS_BulletsStorage> ();

		// The scene's loaded clip count drives both copies. The saved bulletsLoaded and
		// bulletsLeft lists, and the scene's bulletsLeft, must each have at least that many
		// entries.
		for (int i=0; i<bulletsLoaded.loadedClips.Count; i++) {
			bulletsLoaded.loadedClips[i] = IS_Game.current.bullets.bulletsLoaded[i];
			bulletsStorage.bulletsLeft[i] = IS_Game.current.bullets.bulletsLeft[i];
		}
	}
}
