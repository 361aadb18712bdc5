/*
 * Holds one complete save snapshot as a serializable object graph, with one package per saved
 * system and lists where a scene can hold many instances. The static current field is the snapshot
 * that menu save and load code fills or replaces and that gameplay code reads when a scene starts.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class IS_Game {

	public static IS_Game current;
	public IS_InventorySavePackage inventoryStorage;
	public List<IS_ItemDropSavingPackage> itemDrops;
	public List<IS_StorageSavePackage> physicalStorages;
	public List<IS_AiSavePackage> AIs;
	public List<IS_BuildableSavePackage> buildables;
	public List<IS_TemperatureSavePackage> temperatures;
	public IS_DaytimeSavePackage daytime;
	public List<IS_PlayerSavePackage> players;
	public IS_AchievementsSavePackage achievements;
	public IS_BulletsSavePackage bullets;
	public IS_PlayerStatsSavePackage playerStats;
	public IS_GameStatisticsSavePackage gameStatistics;
	public IS_WorldIDSacePackage worldID;

	/// <summary>
	/// Every field starts non-null and every list starts empty, so savers can add to lists at once
	/// and a fresh game can be saved before anything is collected.
	/// </summary>
	public IS_Game(){
		inventoryStorage = new IS_InventorySavePackage ();
		itemDrops = new List<IS_ItemDropSavingPackage> ();
		physicalStorages = new List<IS_StorageSavePackage>();
		AIs = new List<IS_AiSavePackage>();
		buildables = new List<IS_BuildableSavePackage> ();
		temperatures = new List<IS_TemperatureSavePackage> ();
		players= new List<IS_PlayerSavePackage>();
		daytime = new IS_DaytimeSavePackage ();
		achievements = new IS_AchievementsSavePackage ();
		bullets = new IS_BulletsSavePackage ();
		playerStats = new IS_PlayerStatsSavePackage ();
		gameStatistics = new IS_GameStatisticsSavePackage ();
		worldID = new IS_WorldIDSacePackage ();
	}
}
