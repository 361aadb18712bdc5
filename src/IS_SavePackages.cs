/*
 * Plain data classes, each marked [Serializable] so binary serialization can write them, and each
 * holding one kind of game state: achievements, AI, buildables, ammunition, time of day,
 * statistics, inventory, dropped items, player, player stats, storage, temperature and world name.
 * Every class has a parameterless constructor that fills in defaults, and all but the inventory
 * package also have a constructor that sets every field. There is no behaviour beyond
 * constructors. Positions and rotations are stored as separate float fields rather than Unity
 * vector types, so code that builds a package splits each vector into three values and code that
 * restores it joins them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IS_AchievementsSavePackage
{
    /// <summary>
    /// Achievements are matched only by position in this list, so the order used when saving must
    /// be the order used when loading.
    /// </summary>
    public List<bool> unlocked;

    public IS_AchievementsSavePackage()
    {
        unlocked = new List<bool>();
    }

    public IS_AchievementsSavePackage(List<bool> unlocked)
    {
        // Stores the caller's list itself, not a copy, so later changes to that list show up in
        // the package. A null argument leaves unlocked null.
        this.unlocked = unlocked;
    }
}

[Serializable]
public class IS_AiSavePackage
{
    public int aiID;
    public float posX;
    public float posY;
    public float posZ;
    public float rotX;
    public float rotY;
    public float rotZ;
    public float health;
    

    /// <summary>
    /// These zeros are the same values the fields would get by default. A package made this way
    /// places the entity at the origin with zero health.
    /// </summary>
    public IS_AiSavePackage()
    {
        posX = 0;
        posY = 0;
        posZ = 0;

        rotX = 0;
        rotY = 0;
        rotZ = 0;

        aiID = 0;
        health = 0;
    }

    /// <summary>
    /// Arguments go position, rotation, aiID, then health. IS_BuildableSavePackage puts its ID
    /// first, so check the order when building either one.
    /// </summary>
    public IS_AiSavePackage(float posX, float posY, float posZ, float rotX, float rotY, float rotZ, int aiID, float health)
    {
        this.posX = posX;
        this.posY = posY;
        this.posZ = posZ;

        this.rotX = rotX;
        this.rotY = rotY;
        this.rotZ = rotZ;

        this.aiID = aiID;
        this.health = health;
    }
}

[Serializable]
public class IS_BuildableSavePackage
{
    public int buildableID;
    public float posX;
    public float posY;
    public float posZ;
    public float rotX;
    public float rotY;
    public float rotZ;

    public IS_BuildableSavePackage()
    {
        buildableID = 0;
        posX = 0;
        posY = 0;
        posZ = 0;

        rotX = 0;
        rotY = 0;
        rotZ = 0;
    }

    /// <summary>
    /// The ID comes first here, followed by position and rotation.
    /// </summary>
    public IS_BuildableSavePackage(int buildableID, float posX, float posY, float posZ, float rotX, float rotY, float rotZ)
    {
        this.buildableID = buildableID;
        this.posX = posX;
        this.posY = posY;
        this.posZ = posZ;

        this.rotX = rotX;
        this.rotY = rotY;
        this.rotZ = rotZ;
    }
}

[Serializable]
public class IS_BulletsSavePackage
{
    /// <summary>
    /// Two separate lists. The constructor takes bulletsLeft first and stores both caller lists by
    /// reference.
    /// </summary>
    public List<int> bulletsLeft;
    public List<int> bulletsLoaded;

    /// <summary>
    /// Both lists start empty rather than null, so code can add to them straight away.
    /// </summary>
    public IS_BulletsSavePackage()
    {
        bulletsLeft = new List<int>();
        bulletsLoaded = new List<int>();
    }

    public IS_BulletsSavePackage(List<int> bulletsLeft, List<int> bulletsLoaded)
    {
        this.bulletsLeft = bulletsLeft;
        this.bulletsLoaded = bulletsLoaded;
    }
}

[Serializable]
public class IS_DaytimeSavePackage
{
    /// <summary>
    /// A single float. The default constructor sets it to 0.
    /// </summary>
    public float daytime;

    public IS_DaytimeSavePackage()
    {
        daytime = 0;
    }

    public IS_DaytimeSavePackage(float daytime)
    {
        this.daytime = daytime;
    }
}


[Serializable]
public class IS_GameStatisticsSavePackage
{
    public int zombiesKilled;
    public int itemsPicked;
    public int itemsDropped;
    public int buildablesBuilded;
    public int shotsShooted;
    public int timesJumped;
    public int itemsCrafted;
    public int hitsHitted;

    public float distanceWalked;
    public float distanceRan;

    public float healthLost;
    public float hungerLost;
    public float hydrationLost;

    public float timePlayed;
    public string playerName;


    /// <summary>
    /// All counters and float totals start at zero. playerName starts as the text "default name"
    /// rather than an empty string.
    /// </summary>
    public IS_GameStatisticsSavePackage()
    {
        zombiesKilled = 0;
        itemsPicked = 0;
        itemsDropped = 0;
        buildablesBuilded = 0;
        shotsShooted = 0;
        timesJumped = 0;
        itemsCrafted = 0;
        hitsHitted = 0;

        distanceWalked = 0;
        distanceRan = 0;

        healthLost = 0;
        hungerLost = 0;
        hydrationLost = 0;

        timePlayed = 0;
        playerName = "default name";
    }

    /// <summary>
    /// Parameters follow field order: the eight int counters, the two distances, the three losses,
    /// time played and then the name. Many ints and floats sit next to each other, so a swapped
    /// argument of the same type compiles without error.
    /// </summary>
    public IS_GameStatisticsSavePackage(int zombiesKilled, int itemsPicked,  int itemsDropped, int buildablesBuilded,int shotsShooted, int timesJumped, int itemsCrafted, int hitsHitted, float distanceWalked, float distanceRan, float healthLost, float hungerLost,  float hydrationLost, float timePlayed, string playerName)
    {
        this.zombiesKilled = zombiesKilled;
        this.itemsPicked = itemsPicked;
        this.itemsDropped = itemsDropped;
        this.buildablesBuilded = buildablesBuilded;
        this.shotsShooted = shotsShooted;
        this.timesJumped = timesJumped;
        this.itemsCrafted = itemsCrafted;
        this.hitsHitted = hitsHitted;

        this.distanceWalked = distanceWalked;
        this.distanceRan = distanceRan;

        this.healthLost = healthLost;
        this.hungerLost = hungerLost;
        this.hydrationLost = hydrationLost;

        this.timePlayed = timePlayed;
        this.playerName = playerName;
    }

}

[Serializable]
public class IS_InventorySavePackage
{
    /// <summary>
    /// Unlike most packages, this one has no constructor that takes values, so callers set the
    /// fields after creating it.
    /// </summary>
    public int storageID;
    public List<int> itemsIDs;
    public string name;

    /// <summary>
    /// These defaults differ from the other packages: storageID starts at -1 rather than 0, name is
    /// a single space rather than empty, and itemsIDs is an empty list.
    /// </summary>
    public IS_InventorySavePackage()
    {
        name = " ";
        storageID = -1;
        itemsIDs = new List<int>();
    }
}

[Serializable]
public class IS_ItemDropSavingPackage
{

    public int itemID;
    public float posX;
    public float posY;
    public float posZ;
    public float rotX;
    public float rotY;
    public float rotZ;

    public IS_ItemDropSavingPackage()
    {
        // itemID starts at -1, while aiID and buildableID start at 0. Every rotation field still
        // ends up 0, because float fields default to 0.
        itemID = -1;
        posX = 0;
        posY = 0;
        posZ = 0;

        rotX = 0;
        rotY = 0;
        rotY = 0;
    }

    public IS_ItemDropSavingPackage(int itemID, float posX, float posY, float posZ, float rotX, float rotY, float rotZ)
    {
        this.itemID = itemID;

        this.posX = posX;
        this.posY = posY;
        this.posZ = posZ;

        this.rotX = rotX;
        this.rotY = rotY;
        this.rotZ = rotZ;
    }
}

[Serializable]
public class IS_PlayerSavePackage
{
    /// <summary>
    /// Same fields and constructor argument order as IS_AiSavePackage, with playerID in place of
    /// aiID.
    /// </summary>
    public int playerID;
    public float posX;
    public float posY;
    public float posZ;
    public float rotX;
    public float rotY;
    public float rotZ;
    public float health;

    public IS_PlayerSavePackage()
    {
        posX = 0;
        posY = 0;
        posZ = 0;

        rotX = 0;
        rotY = 0;
        rotZ = 0;

        playerID = 0;
        health = 0;
    }

    public IS_PlayerSavePackage(float posX, float posY, float posZ, float rotX, float rotY, float rotZ, int playerID, float health)
    {
        this.posX = posX;
        this.posY = posY;
        this.posZ = posZ;

        this.rotX = rotX;
        this.rotY = rotY;
        this.rotZ = rotZ;

        this.playerID = playerID;
        this.health = health;
    }
}

[Serializable]
public class IS_PlayerStatsSavePackage
{

    public float health;
    public float hunger;
    public float hydration;

    public IS_PlayerStatsSavePackage()
    {
        health = 0;
        hunger = 0;
        hydration = 0;
    }

    /// <summary>
    /// Arguments go in the order health, hunger, hydration.
    /// </summary>
    public IS_PlayerStatsSavePackage(float health, float hunger, float hydration)
    {
        this.health = health;
        this.hunger = hunger;
        this.hydration = hydration;
    }
}

[Serializable]
public class IS_StorageSavePackage
{
    /// <summary>
    /// itemsIDs is a list of ints, set to an empty list by the default constructor.
    /// </summary>
    public List<int> itemsIDs;
    public float posX;
    public float posY;
    public float posZ;
    public float rotX;
    public float rotY;
    public float rotZ;
    public int storageType;
    public int storageLookType;

    public IS_StorageSavePackage()
    {
        itemsIDs = new List<int>();
        posX = 0;
        posY = 0;
        posZ = 0;

        rotX = 0;
        rotY = 0;
        rotY = 0;

        storageType = 0;
        storageLookType = 0;
    }

    /// <summary>
    /// The item list comes first (passed as itemIDsloc) and is stored by reference, then the two
    /// type ints, then position and rotation.
    /// </summary>
    public IS_StorageSavePackage(List<int> itemIDsloc, int storageType, int storageLookType, float posX, float posY, float posZ, float rotX, float rotY, float rotZ)
    {
        itemsIDs = itemIDsloc;

        this.storageType = storageType;
        this.storageLookType = storageLookType;

        this.posX = posX;
        this.posY = posY;
        this.posZ = posZ;

        this.rotX = rotX;
        this.rotY = rotY;
        this.rotZ = rotZ;
    }
}

[Serializable]
public class IS_TemperatureSavePackage
{
    /// <summary>
    /// Holds a position but no rotation, plus two flags and one temperature value.
    /// </summary>
    public bool isReceiver;

    public float posX;
    public float posY;
    public float posZ;

    public bool isConstant;
    public float temperature;

    public IS_TemperatureSavePackage()
    {
        posX = 0;
        posY = 0;
        posZ = 0;

        isReceiver = false;
        isConstant = false;

        temperature = 0;
    }

    public IS_TemperatureSavePackage(float posX, float posY, float posZ, bool isReceiver, bool isConstant, float temperature)
    {
        this.posX = posX;
        this.posY = posY;
        this.posZ = posZ;

        this.isReceiver = isReceiver;
        this.isConstant = isConstant;
        this.temperature = temperature;
    }
}

[Serializable]
public class IS_WorldIDSacePackage
{

    public string worldName;

    public IS_WorldIDSacePackage()
    {
        // worldName starts as String.Empty rather than null.
        worldName = String.Empty;
    }

    public IS_WorldIDSacePackage(string worldName)
    {
        this.worldName = worldName;
    }
}
