using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

// A world scene (Forest_NewGame, AlwaysWinterLand_NewGame, CartoonLowPolyForest_NewGame,
// Military_NewGame): the game's systems and a small test ground around the player's start.
// Ground top at y = 0; the player starts near the origin facing north (+z). Yaw (Mouse X) to reach:
//   0   north: ItemTable with three item drops (walk up to it)      180 south: LedgeWall (jump at it)
//   90  east:  Campfire (x 6), Wall, ThermometerBehindWall (x 9)    270 west:  Zombie (-15, 0),
//       Ghoul (-15, -6: half damage), ShieldedZombie (-15, 6) with a Shield in its reach
//   45  NE:    Water (10, 10), further Sign (30, 30)                135 SE:    Sand (10, -10)
//   225 SW:    ItemSpawner (-15, -15)                               315 NW:    Ladder (-10, 10)
//   Dummy with a FallingCrate at (-4, 8); a pushable Crate at (4, 8); Thermometer at (6, 3);
//   Thermostat (self-regulating) at (20, -20).
// The player's system is the prefab from WorldPlayer. When a save is being restored (newGame 0)
// the things IS_Gameplay restores (the player, item drops, the campfire, the enemy) are left out.
public static class WorldScene
{
    const int IgnoreRaycast = WorldPlayer.IgnoreRaycast, GroundLayer = WorldPlayer.GroundLayer, WallLayer = WorldPlayer.WallLayer;

    public static void Build(string sceneName)
    {
        bool restoring = PlayerPrefs.GetInt("newGame") == 0;

        // first, so that its Awake hides the scene's player before that player's scripts wake
        IS_Gameplay gameplay = Obj("Gameplay").AddComponent<IS_Gameplay>();
        // a shield in a zombie's reach: before the player, so an attack meets it before the player
        GameObject shield = Box("Shield", new Vector3(-15f, 1f, 4.75f), new Vector3(1.5f, 2f, 0.3f));
        shield.tag = "Shield";

        List<itemUnit> items = Items();
        GameObject playerPrefab = WorldPlayer.Build(items);
        // a load hides the scene's player and makes its own from the prefab: then a stand-in will do
        GameObject player = restoring ? Obj("PlayerSystem") : Place(playerPrefab, "PlayerSystem", Vector3.zero);
        GameObject zombie = Zombie("Zombie", 0, 0), ghoul = Zombie("Ghoul", 1, 1);
        GameObject campfire = Campfire();

        gameplay.hrac = player;
        gameplay.playersPrefabs = new List<GameObject> { playerPrefab };
        gameplay.aisPrefabs = new List<GameObject> { zombie, ghoul };
        gameplay.itemDropPrefab = items[1].itemPrefab;
        gameplay.physicalStoragePrefab = campfire;

        // saving and loading in game
        GameObject saveSystem = Obj("SaveSystem");
        IS_MainMenu mainMenu = saveSystem.AddComponent<IS_MainMenu>();
        mainMenu.gameplay = gameplay;
        (mainMenu.itemDropsFinder = saveSystem.AddComponent<IS_ItemsDropsFinder>()).itemDrops = new List<IS_ItemDrop>();
        (mainMenu.physicalStoragesFinder = saveSystem.AddComponent<IS_PhysicalStoragesFinder>()).physicalStorages = new List<IS_ItemsStoragePhysical>();
        (mainMenu.buildablesFinder = saveSystem.AddComponent<IS_BuildablesFinder>()).buildables = new List<BS_Buildable>();
        IS_TemperaturesFinder temperaturesFinder = mainMenu.temperaturesFinder = saveSystem.AddComponent<IS_TemperaturesFinder>();
        temperaturesFinder.receivers = new List<WS_TemperatureReceiver>();
        temperaturesFinder.sources = new List<WS_TemperatureSource>();
        (mainMenu.aisFinder = saveSystem.AddComponent<IS_AIsFinder>()).characters = new List<AI_Character>();
        mainMenu.daytimeFinder = saveSystem.AddComponent<IS_DaytimeFinder>();
        (mainMenu.playerFinder = saveSystem.AddComponent<IS_PlayerFinder>()).characters = new List<IS_PlayerAndInventory>();
        mainMenu.bulletsFinder = saveSystem.AddComponent<IS_BulletsLeftFinder>();

        InGameMenu(mainMenu);
        DeathMenu();
        Obj("GameStatistics").AddComponent<GameStatistics>();
        AchievementsHandler achievements = Obj("Canvas_Achievements").AddComponent<AchievementsHandler>();
        achievements.achievements = new List<achievementUnit>();
        for (int i = 0; i < 10; i++) achievements.achievements.Add(new achievementUnit());
        achievements.gameObject.AddComponent<AchievementsInActionHandler>().handler = achievements;
        Ads();
        DayAndNight();

        // the ground and the things on it
        Box("Ground", new Vector3(0f, -0.5f, 0f), new Vector3(200f, 1f, 200f)).layer = GroundLayer;
        Box("ItemTable", new Vector3(0f, 0.6f, 4.5f), new Vector3(2f, 1.2f, 2f));
        Box("Wall", new Vector3(7.5f, 1.5f, 0f), new Vector3(0.5f, 3f, 4f)).layer = WallLayer;
        if (!restoring)
        {
            Place(items[1].itemPrefab, "TableApple", new Vector3(0f, 1.45f, 3.8f));
            Place(items[0].itemPrefab, "TableWater", new Vector3(0f, 1.45f, 4.5f));
            Place(items[12].itemPrefab, "TableStone", new Vector3(0f, 1.45f, 5.2f));
            IS_ItemsStoragePhysical fire = Place(campfire, "Campfire", new Vector3(6f, 1f, 0f)).GetComponent<IS_ItemsStoragePhysical>();
            fire.itemsIDs = new List<int> { 11, 8, 6, -1, -1, -1, -1, -1, -1 };
            Place(zombie, "Zombie", new Vector3(-15f, 0f, 0f));
            Place(ghoul, "Ghoul", new Vector3(-15f, 0f, -6f));
            Place(zombie, "ShieldedZombie", new Vector3(-15f, 0f, 6f));
        }
        Receiver("Thermometer", new Vector3(6f, 1f, 3f));
        Receiver("ThermometerBehindWall", new Vector3(9f, 1f, 0f));
        WS_SelfRegulatingReceiver thermostat = Obj("Thermostat").AddComponent<WS_SelfRegulatingReceiver>();
        thermostat.transform.position = new Vector3(20f, 1f, -20f);
        thermostat.currentTemperature = 5f;
        thermostat.targetedTemperature = 18f;

        // a damage receiver that a crate falls onto at the start, and a crate to push
        Box("Dummy", new Vector3(-4f, 1f, 8f), new Vector3(1f, 2f, 1f)).AddComponent<DS_DamageReceiver>().health = 100f;
        Crate("FallingCrate", new Vector3(-4f, 30f, 8f), 2f);
        Crate("Crate", new Vector3(4f, 0.5f, 8f), 1f);

        Ladder();
        Ledge();
        Volume("Water", "voda", new Vector3(10f, 0.5f, 10f));
        Volume("Sand", "pisek", new Vector3(10f, 0.5f, -10f));
        Spawner(items);
        Sign();
        Obj("SlowMotion").AddComponent<MS_Slowmotion>().amount = 0.5f;
        Obj("Screenshots").AddComponent<screenshots>();
    }

    // id = index: consumables 0-8 (whichUnique = id), a pistol, an axe, materials, a buildable
    static List<itemUnit> Items()
    {
        var rows = new[] {
            ("Water", "A bottle of water: +50 hydration.", 3, 0),
            ("Apple", "Fresh: +35 hunger.", 3, 1),
            ("Ammo", "A box of 30 pistol bullets.", 3, 2),
            ("Energy drink", "Fizzy: +5 hunger.", 3, 3),
            ("Medkit", "+40 health.", 3, 4),
            ("Bandage", "+60 health.", 3, 5),
            ("Cheese", "+5 hunger, +10 hydration, +2 health.", 3, 6),
            ("Grey mystery", "Who knows: +20 or -10 health.", 3, 7),
            ("Dead chicken", "Raw: +20 hunger, +15 hydration, -5 health.", 3, 8),
            ("Pistol", "Clip of 12, 40 damage, 50 m.", 1, 0),
            ("Axe", "Melee: 35 damage.", 2, 0),
            ("Wood", "A crafting material.", -1, 0),
            ("Stone", "A crafting material.", -1, 0),
            ("Wooden block", "Builds a block where you look.", 0, 0),
        };
        var items = new List<itemUnit>();
        for (int id = 0; id < rows.Length; id++)
        {
            var (title, description, type, unique) = rows[id];
            string objectName = title.Replace(" ", "");
            GameObject drop = Obj("ItemDrop_" + objectName);
            drop.tag = "ItemDrop";
            drop.AddComponent<IS_ItemDrop>().itemID = id;
            drop.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            drop.AddComponent<Rigidbody>().mass = 1f;
            items.Add(new itemUnit {
                title = title, description = description, texture = Sprite(), itemType = type, whichUnique = unique,
                itemPrefab = EngineHost.MakePrefab(drop), itemHoldPrefab = EngineHost.MakePrefab(Obj("Hold_" + objectName)) });
        }
        return items;
    }

    // an enemy standing on its position; damageType 1 hurts the player half as much
    static GameObject Zombie(string name, int id, int damageType)
    {
        GameObject go = Obj(name);
        go.tag = "AI";
        Animator animator = go.AddComponent<Animator>();
        AI_Character character = go.AddComponent<AI_Character>();
        character.health = 100f;
        character.damage = 10f;
        character.damageType = damageType;
        character.characterID = id;
        DS_Enemy enemy = go.AddComponent<DS_Enemy>();
        enemy.character = character;
        enemy.health = 100f;
        go.AddComponent<Collider>().size = new Vector3(1f, 2f, 1f);
        go.GetComponent<Collider>().center = new Vector3(0f, 1f, 0f);

        GameObject attackGo = Obj(name + "Attack", go);
        attackGo.layer = IgnoreRaycast;
        attackGo.transform.localPosition = new Vector3(0f, 1f, 0f);
        Collider reach = attackGo.AddComponent<Collider>();
        reach.isTrigger = true;
        reach.size = new Vector3(3f, 2f, 3f);
        DS_CharacterMeleeAttack attack = attackGo.AddComponent<DS_CharacterMeleeAttack>();
        attack.animator = animator;
        attack.character = character;
        attack.attackSpeed = 1.5f;
        return EngineHost.MakePrefab(go);
    }

    static GameObject Campfire()
    {
        GameObject go = Obj("Campfire");
        go.tag = "PhysicalStorage";
        go.AddComponent<Collider>().size = new Vector3(1.5f, 2f, 1.5f);
        IS_ItemsStoragePhysical storage = go.AddComponent<IS_ItemsStoragePhysical>();
        storage.storageType = 1;
        storage.storageLookType = 1;
        storage.itemsIDs = new List<int> { -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        WS_TemperatureSource source = go.AddComponent<WS_TemperatureSource>();
        source.temperature = 100f;
        source.emissionRate = 10f;
        source.isConstantTemperature = true;
        return EngineHost.MakePrefab(go);
    }

    static void InGameMenu(IS_MainMenu mainMenu)
    {
        GameObject root = Ui("InGameMenu", null);
        root.tag = "pauza";
        InGameMenuHandler menu = root.AddComponent<InGameMenuHandler>();
        menu.mainMenuSceneName = "StartMenu";
        menu.inGameMenu_Main = Panel("InGameMenu_Main", root, "Paused: Back, Save, Load, Options, MainMenu, Exit");

        GameObject save = Panel("InGameMenu_Save", root, "Save to slot 1-5");
        InGameMenuSaveHandler saveHandler = menu.inGameMenu_Save = save.AddComponent<InGameMenuSaveHandler>();
        saveHandler.mainMenu = mainMenu;
        saveHandler.text_loadSlot_01 = Text("SaveSlot1", save); saveHandler.text_loadSlot_02 = Text("SaveSlot2", save);
        saveHandler.text_loadSlot_03 = Text("SaveSlot3", save); saveHandler.text_loadSlot_04 = Text("SaveSlot4", save);
        saveHandler.text_loadSlot_05 = Text("SaveSlot5", save);

        GameObject load = Panel("InGameMenu_Load", root, "Load slot 1-5");
        InGameMenuLoadHandler loadHandler = menu.inGameMenu_Load = load.AddComponent<InGameMenuLoadHandler>();
        loadHandler.mainMenu = mainMenu;
        loadHandler.text_loadSlot_01 = Text("LoadSlot1", load); loadHandler.text_loadSlot_02 = Text("LoadSlot2", load);
        loadHandler.text_loadSlot_03 = Text("LoadSlot3", load); loadHandler.text_loadSlot_04 = Text("LoadSlot4", load);
        loadHandler.text_loadSlot_05 = Text("LoadSlot5", load);

        GameObject options = menu.inGameMenu_Options = Panel("InGameMenu_Options", root, "Options: Sensitivity, LineOfSight, Difficulty");
        menu.slidery = new[] { Slider("Sensitivity", options, 0f), Slider("LineOfSight", options, 0f), Slider("Difficulty", options, 0f) };
        foreach (Slider s in menu.slidery) s.maxValue = 4f;
        menu.slidery[2].maxValue = 2f;
        options.SetActive(false);
    }

    static void DeathMenu()
    {
        GameObject root = Ui("Canvas_PlayerDeath", null);
        PlayerDeathMenu death = root.AddComponent<PlayerDeathMenu>();
        death.mainMenuSceneName = "StartMenu";
        death.graphics = Panel("DeathScreen", root, "You died: Respawn, MainMenu or Quit");
        death.graphics.SetActive(false);

        // the player (re)appears on the ground of this small area, with the start items
        PlayerSpawner spawner = Obj("PlayerSpawner").AddComponent<PlayerSpawner>();
        spawner.transform.position = new Vector3(0f, 3f, 0f);
        spawner.transform.localScale = new Vector3(0.2f, 1f, 0.2f);
        spawner.layerMask = 1 << GroundLayer;
        spawner.gizmoColor = Color.green;
        spawner.gizmoColorFill = new Color(0f, 1f, 0f, 0.3f);
        spawner.gizmoMesh = Mesh();
        // pistol, axe, block, apple, dead chicken | water, ammo, energy drink, medkit, bandage,
        // cheese, grey mystery, wood, wood, stone
        spawner.startItemsSets = new List<unitStartItems> {
            new unitStartItems { startItems = new List<int> { 9, 10, 13, 1, 8, 0, 2, 3, 4, 5, 6, 7, 11, 11, 12 } } };
        death.playerSpawner = spawner;
    }

    static void Ads()
    {
        showAD ads = Obj("Ads").AddComponent<showAD>();
        ads.tag = "reklamy";
        GameObject unity = Obj("UnityAds", ads.gameObject);
        unity.AddComponent(typeof(showAD).Assembly.GetType("UnityAdsPlay"));   // the class is internal to the game
        GameObject applovin = Obj("AppLovin", ads.gameObject);
        applovin.AddComponent<Applovin_example>();
        GameObject chartboost = Obj("Chartboost", ads.gameObject);
        chartboost.AddComponent<ChartBoostC>();
        ads.reklamy = new[] { unity, applovin, chartboost };
    }

    // day from -10 to 170 (the sun's pitch); the world starts in the evening, night comes after ~17 s
    static void DayAndNight()
    {
        WS_DayNightCycle cycle = Obj("DayNightCycle").AddComponent<WS_DayNightCycle>();
        cycle.dayStartTime = -10f;
        cycle.dayEndTime = 170f;
        cycle.currentTime = 160f;
        GameObject sun = Obj("Sun");
        sun.transform.rotation = Quaternion.Euler(160f, 0f, 0f);
        cycle.sun = sun;
        SunLightFix fix = sun.AddComponent<SunLightFix>();
        fix.dayNightCycle = cycle;
        fix.light = sun.AddComponent<Light>();
        fix.mesic = Obj("Moon");
        fix.mesic.SetActive(false);   // day at the start
        fix.dayFogColor = new Color(0.7f, 0.8f, 0.9f);
        fix.nightFogColor = new Color(0.05f, 0.05f, 0.15f);
        fix.fogDayStart = -10f;
        fix.fogDayEnd = 170f;
    }

    static void Receiver(string name, Vector3 position)
    {
        WS_TemperatureReceiver r = Obj(name).AddComponent<WS_TemperatureReceiver>();
        r.transform.position = position;
        r.currentTemperature = 20f;
    }

    static void Crate(string name, Vector3 position, float mass)
    {
        GameObject go = Obj(name);
        go.transform.position = position;
        go.AddComponent<Collider>();
        go.AddComponent<Rigidbody>().mass = mass;
        go.AddComponent<DS_DamageReceiver>().health = 100f;
    }

    // a ladder against a wall: its trigger must be in MS_Ladder's ray mask
    static void Ladder()
    {
        GameObject ladder = Obj("Ladder");
        ladder.tag = "Ladder";
        ladder.transform.position = new Vector3(-10f, 3f, 10f);
        Collider c = ladder.AddComponent<Collider>();
        c.isTrigger = true;
        c.size = new Vector3(1f, 6f, 0.5f);
        ladder.AddComponent<Ladder>();
        Box("LadderWall", new Vector3(-10f, 3f, 11f), new Vector3(3f, 6f, 1.5f)).layer = WallLayer;
    }

    // a wall 3 high whose top edge (y 2.2 to 3.5, on its north face) is a ledge: jump at it to hang
    static void Ledge()
    {
        Box("LedgeWall", new Vector3(0f, 1.5f, -9f), new Vector3(6f, 3f, 2f)).layer = WallLayer;
        GameObject ledge = Obj("Ledge");
        ledge.transform.position = new Vector3(0f, 2.85f, -7.85f);
        Collider c = ledge.AddComponent<Collider>();
        c.isTrigger = true;
        c.size = new Vector3(6f, 1.3f, 0.3f);
        ledge.AddComponent<MS_Ledge>();
    }

    static void Volume(string name, string tag, Vector3 position)
    {
        GameObject go = Obj(name);
        go.tag = tag;
        go.layer = IgnoreRaycast;
        go.transform.position = position;
        Collider c = go.AddComponent<Collider>();
        c.isTrigger = true;
        c.size = new Vector3(4f, 1f, 4f);
        IS_VodaPisek v = go.AddComponent<IS_VodaPisek>();
        v.audioSource = go.AddComponent<AudioSource>();
        v.eatingSound2 = Clip();
        v.rev = Clip();
    }

    static void Spawner(List<itemUnit> items)
    {
        UniversalSpawner spawner = Obj("ItemSpawner").AddComponent<UniversalSpawner>();
        spawner.transform.position = new Vector3(-15f, 5f, -15f);
        spawner.transform.localScale = new Vector3(6f, 1f, 6f);
        spawner.elements = new List<GameObject> { items[1].itemPrefab, items[12].itemPrefab };
        spawner.activeDistance = 15f;
        spawner.timeToSpawn = 5f;
        spawner.successfulSpawnChance = 100f;
        spawner.layerMask = 1 << GroundLayer;
        spawner.gizmoColor = Color.yellow;
        spawner.gizmoColorFill = new Color(1f, 1f, 0f, 0.3f);
        spawner.activeDistanceColorFill = new Color(1f, 0f, 0f, 0.1f);
        spawner.gizmoMesh = Mesh();
        spawner.showActiveDistance = true;
    }

    // a 2D interactable: the pointer at the screen's centre is on it (through its own orthographic
    // camera), and a player with x within 1.5 of it is near (2D ignores z)
    static void Sign()
    {
        GameObject cameraGo = Obj("SignCamera");
        cameraGo.transform.position = new Vector3(30f, 1f, 20f);
        Camera camera = cameraGo.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5f;
        GameObject sign = Obj("Sign");
        sign.transform.position = new Vector3(30f, 1f, 30f);
        Collider2D area = sign.AddComponent<Collider2D>();
        area.size = new Vector2(2f, 2f);
        area.isTrigger = true;
        SignInteractable interactable = sign.AddComponent<SignInteractable>();
        interactable.whatCamera = camera;
        interactable.mousePointingCollider = area;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        GameObject go = Obj(name);
        go.transform.position = position;
        go.AddComponent<Collider>().size = size;
        return go;
    }

    static GameObject Panel(string name, GameObject parent, string title)
    {
        GameObject panel = Ui(name, parent);
        Image(name + "_Background", panel);
        Text(name + "_Title", panel, title);
        return panel;
    }

    // an instance of a prefab, under its own name
    static GameObject Place(GameObject prefab, string name, Vector3 position)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
        go.name = name;
        return go;
    }
}

// The sign's hooks say what happened (the base class leaves them to the level designer).
public class SignInteractable : IS_Interactable
{
    public override void OnMouseClickLeftIndividual() { Debug.Log("Sign: Fire1 on the sign"); }
    public override void OnMouseClickRightIndividual() { Debug.Log("Sign: Fire2 on the sign"); }
    public override void OnInteractionButtonClickIndividual() { Debug.Log("Sign: Interact near the sign"); }
}
