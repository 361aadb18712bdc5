/*
 * Builds the player's object tree in one call and returns EngineHost.MakePrefab of its root. The
 * build runs top-down: first the player with movement, stats and climbing, then the camera with
 * the handlers that act along the view, then the databases and their weapons. After that come the
 * canvas with HUD, hotbar, full inventory, crafting, mouse item, tooltip and campfire storage, and
 * last the temperature handler. Most components are created first and cross-linked afterwards, so
 * a field may be set long after its object appears. The effects, the bullet mark and the buildable
 * block become prefabs of their own through the same MakePrefab call.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using static SceneKit;

// The player's whole system as one prefab (the scene's player is an instance of it, and a load makes
// another): PlayerSystem > Hunted_System_Full > the player, its camera and hands, the databases, the
// HUD, the inventory window with crafting, the campfire storage UI and the temperature handler.
// Everything that looks the player up in its Start lives here, so a player made one frame late by a
// load finds itself.
public static class WorldPlayer
{
    /// <summary>
    /// Layer 2 is Unity's built-in Ignore Raycast layer.
    /// </summary>
    public const int IgnoreRaycast = 2, PlayerLayer = 8, GroundLayer = 9, WallLayer = 10;
    /// <summary>
    /// Unity's default raycast mask leaves out the Ignore Raycast layer, so handlers given this
    /// mask skip the item picker on layer 2.
    /// </summary>
    public const int Rays = Physics.DefaultRaycastLayers;

    /// <summary>
    /// The items list is assigned to the database as it is, not copied, so later changes to it show
    /// in the database.
    /// </summary>
    public static GameObject Build(List<itemUnit> items)
    {
        GameObject root = Obj("PlayerSystem");
        GameObject system = Obj("Hunted_System_Full", root);
        IS_PlayerAndInventory playerAndInventory = system.AddComponent<IS_PlayerAndInventory>();
        system.AddComponent<IS_MouseLockController>();
        system.AddComponent<GameStartHandler>();

        // the player (created first, so its scripts start before the HUD's)
        GameObject player = Obj("PlayerController", system);
        player.tag = "Player";
        player.layer = PlayerLayer;
        // The player stands 1 above the system's origin, and the camera is 0.6 above the player,
        // so the eyes sit 1.6 above that origin.
        player.transform.localPosition = new Vector3(0f, 1f, 0f);
        playerAndInventory.player = player;
        player.AddComponent<CharacterController>();
        AudioSource playerAudio = player.AddComponent<AudioSource>();
        FirstPersonController fpc = player.AddComponent<FirstPersonController>();
        fpc.m_WalkSpeed = 4f;
        fpc.m_RunSpeed = 10f;
        fpc.climbSpeed = 2f;
        fpc.m_MouseLook = new MouseLook { XSensitivity = 6.5f, YSensitivity = 6.5f };
        // The remaining controller settings, up to the landing sound, go through Set because these
        // fields cannot be assigned directly.
        Set(fpc, "m_IsWalking", true);
        Set(fpc, "m_RunstepLenghten", 0.7f);
        Set(fpc, "m_JumpSpeed", 5f);
        Set(fpc, "m_StickToGroundForce", 10f);
        Set(fpc, "m_GravityMultiplier", 2f);
        Set(fpc, "m_UseFovKick", true);
        Set(fpc, "m_UseHeadBob", true);
        Set(fpc, "m_StepInterval", 5f);
        Set(fpc, "m_FootstepSounds", new[] { Clip(), Clip(), Clip() });
        Set(fpc, "m_JumpSound", Clip());
        Set(fpc, "m_LandSound", Clip());
        DS_Player stats = player.AddComponent<DS_Player>();
        stats.health = 100f;
        stats.audioSource = playerAudio;
        stats.ouchSound = Clip();
        WS_TemperatureReceiver temperature = player.AddComponent<WS_TemperatureReceiver>();
        temperature.currentTemperature = 20f;
        stats.temperatureReceiver = temperature;
        MS_Ladder ladder = player.AddComponent<MS_Ladder>();
        ladder.playerTransform = player.transform;
        ladder.controller = fpc;
        // The ladder and the ledge grab both drive the same FirstPersonController through the
        // player's own transform.
        ladder.layerMask = Rays;
        MS_LedgeGrab ledge = player.AddComponent<MS_LedgeGrab>();
        ledge.playerTransform = player.transform;
        ledge.controller = fpc;
        ledge.pullUpDistance = 3f;
        ledge.startGrabConsiderDistance = 1f;
        ledge.hangingDistanceY = 2f;
        ledge.hangingDistanceX = 0.5f;
        ledge.speed = 3f;
        player.AddComponent<Collider2D>().size = new Vector2(1f, 2f);

        // the camera and what acts along the view
        GameObject cam = Obj("FirstPersonCharacter", player);
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0f, 0.6f, 0f);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        // Ranged, melee, consumables, raycasts and building all sit on the camera object; their
        // database, inventory and HUD links are filled in further down, once those exist.
        DS_RangedHandler ranged = cam.AddComponent<DS_RangedHandler>();
        DS_MeleeHandler melee = cam.AddComponent<DS_MeleeHandler>();
        DS_ConsumablesHandler consumables = cam.AddComponent<DS_ConsumablesHandler>();
        IS_PlayerRaycasts raycasts = cam.AddComponent<IS_PlayerRaycasts>();
        BS_BuildingController building = cam.AddComponent<BS_BuildingController>();
        raycasts.layerMask = Rays;
        melee.layerMask = Rays;
        ranged.layerMask = Rays;
        building.layerMask = Rays;
        building.maxRaycastDistance = 10f;

        GameObject hands = Obj("Hands", cam);
        hands.transform.localPosition = new Vector3(0.3f, -0.3f, 0.5f);
        Animator handsAnimator = hands.AddComponent<Animator>();
        GameObject handItemPlace = Obj("HandItemPlace", hands);
        GameObject muzzle = Obj("Muzzle0", hands);
        muzzle.transform.localPosition = new Vector3(0f, 0.1f, 0.4f);
        // The pistol below uses this same muzzle transform, so its muzzle sits 0.4 ahead of the
        // hands and 0.1 above them.
        hands.AddComponent<DS_MuzzlePositions>().muzzlePositions = new List<GameObject> { muzzle };

        // reach of the item picker: a trigger around the eyes that rays ignore
        GameObject pickerGo = Obj("ItemPicker", cam);
        pickerGo.layer = IgnoreRaycast;
        Collider reach = pickerGo.AddComponent<Collider>();
        reach.isTrigger = true;
        reach.size = new Vector3(5f, 3f, 5f);
        pickerGo.AddComponent<AudioSource>();
        IS_ItemPicker picker = pickerGo.AddComponent<IS_ItemPicker>();
        picker.pickupSound = Clip();
        picker.layerMask = Rays;
        picker.itemsInReach = new List<IS_ItemDrop>();

        GameObject drop = Obj("ItemDropPosition", player);
        drop.transform.localPosition = new Vector3(0f, 0.5f, 1.5f);
        DS_BulletsStorage bullets = Add<DS_BulletsStorage>(player, "BulletsStorage");
        // The pistol has type 0 and starts with 30 rounds: two full clips of 12 and six more.
        bullets.bulletsLeft = new List<int> { 30, 0, 0 };   // by bulletType: pistol, rifle, shotgun

        // databases
        GameObject databases = Obj("Databases", system);
        IS_ItemsDatabase database = Add<IS_ItemsDatabase>(databases, "ItemsDatabase");
        database.items = items;
        database.emptyTexture = Sprite();

        // The three effect prefabs are shared by the fists, the axe and the pistol, with a
        // timeActive of 0.2 for the flash and 1 for the others.
        GameObject hit = Effect("HitEffect", 1f), miss = Effect("MissEffect", 1f), flash = Effect("MuzzleFlash", 0.2f);
        DS_MeleeWeaponsDatabase meleeDb = Add<DS_MeleeWeaponsDatabase>(databases, "MeleeWeaponDatabase");
        // Fists are kept apart from the meleeWeapons list. The arguments are damage, hit distance,
        // hit delay and time between hits, so the axe deals 35 at 2.5 with 0.8 between hits.
        meleeDb.justFist_Weapon = MeleeWeapon(meleeDb.gameObject, "Fists", 10f, 2f, 0.2f, 0.5f);
        meleeDb.justFist_hitEffect = hit;
        meleeDb.justFist_missEffect = miss;
        meleeDb.meleeWeapons = new List<MeleeUnit> {
            new MeleeUnit { weapon = MeleeWeapon(meleeDb.gameObject, "Axe", 35f, 2.5f, 0.3f, 0.8f), hitEffect = hit, missEffect = miss } };

        DS_RangedWeaponsDatabase rangedDb = Add<DS_RangedWeaponsDatabase>(databases, "RangedWeaponsDatabase");
        DS_RangedWeapon pistol = Add<DS_RangedWeapon>(rangedDb.gameObject, "Pistol");
        pistol.animID = 0;
        pistol.timeBetweenShots = 0.3f;
        pistol.damage = 40f;
        pistol.shootDistance = 50f;
        pistol.bulletType = 0;
        pistol.bulletsConsume = 1;
        pistol.clipSize = 12;
        pistol.reloadTime = 1.5f;
        pistol.muzzlePosition = muzzle.transform;
        pistol.shootSound = Clip();
        pistol.emptyShootSound = Clip();
        // rangedWeapons[0] is the pistol, matching the single entry of loadedClips further down.
        rangedDb.rangedWeapons = new List<weaponUnit> {
            new weaponUnit { weapon = pistol, hitEffect = hit, missEffect = miss, muzzleEffect = flash } };

        BS_BuildablesDatabase buildables = Add<BS_BuildablesDatabase>(databases, "BuildingSystemDatabase");
        // WoodBlock is the only buildable.
        buildables.prefabsReal = new List<GameObject> { Buildable("WoodBlock") };

        // the view's handlers
        ranged.bulletsStorage = bullets;
        ranged.HandsAnimator = handsAnimator;
        ranged.database = rangedDb;
        ranged.loadedClips = new List<int> { 0 };   // one clip a weapon, so a load can restore it
        ranged.bulletMark = BulletMark();
        melee.HandsAnimator = handsAnimator;
        melee.database = meleeDb;
        consumables.HandsAnimator = handsAnimator;
        consumables.bulletsStorage = bullets;
        consumables.playerHandler = stats;
        consumables.eatingSound = Clip();
        consumables.bandagingSound = Clip();
        building.database = buildables;

        // the inventory's storage: 37 slots, Slot0..Slot4 the hotbar
        IS_ItemsStorage inventory = Add<IS_ItemsStorage>(system, "InventoryStorage");
        inventory.database = database;
        // Only the player's storage sets isInventory; the crafting and campfire storages leave it
        // unset.
        inventory.isInventory = true;
        // The loop below fills this list with all 37 slots in order, so index i holds Slot i.
        inventory.itemPlaces = new List<IS_ItemPlace>();
        playerAndInventory.inventoryStorage = inventory;
        picker.storage = inventory;

        // the canvas: its centre is the screen's centre
        GameObject canvas = Ui("Canvas_Player", system);
        // The halves use float division, giving 960, 540 on a 1920 by 1080 screen.
        canvas.transform.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        Canvas myCanvas = canvas.AddComponent<Canvas>();

        // HUD
        GameObject hud = Ui("HUD", canvas);
        stats.healthBar = (RectTransform)Ui("HealthBar", hud).transform;
        stats.healthText = Text("HealthText", hud);
        stats.hungerBar = (RectTransform)Ui("HungerBar", hud).transform;
        stats.hungerText = Text("HungerText", hud);
        stats.hydrationBar = (RectTransform)Ui("HydrationBar", hud).transform;
        stats.hydrationText = Text("HydrationText", hud);
        stats.temperatureText = Text("TemperatureText", hud);
        Image ouchImage = Image("OuchEffect", hud);
        // The image starts at the same colour as nonEffectColor below, red at alpha 0, so it is
        // invisible; effectColor is that red at alpha 0.5.
        ouchImage.color = new Color(1f, 0f, 0f, 0f);
        DS_OuchEffect ouch = ouchImage.gameObject.AddComponent<DS_OuchEffect>();
        ouch.effectImage = ouchImage;
        ouch.effectColor = new Color(1f, 0f, 0f, 0.5f);
        ouch.nonEffectColor = new Color(1f, 0f, 0f, 0f);
        ouch.effectUpSpeedMultiplier = 4f;
        ouch.effectDownSpeedMultiplier = 2f;
        stats.ouchEffect = ouch;
        ranged.bulletsLeftText = Text("AmmoText", hud);
        ranged.bulletsGraphics = new List<GameObject> { Image("AmmoIcon", hud).gameObject };
        picker.pickItemText = Text("PickText", hud);
        // No field here keeps PickButton or Touchpad1; their tags are the only link to them.
        Text("PickButton", hud, "Pick").gameObject.tag = "pickTlacitko";
        Ui("Touchpad1", hud).tag = "touchpad1";
        Image("CompassArrow", hud).gameObject.AddComponent<CompassArrowHandler>();
        Image mobileLook = Image("MobileLook", hud);
        GameObject selectButtons = Ui("SelectItemsButtons", hud);

        IS_Inventory hotbar = Ui("Hotbar", hud).AddComponent<IS_Inventory>();
        hotbar.storage = inventory;
        hotbar.handItemPlace = handItemPlace.transform;
        hotbar.highlights = new List<GameObject>();
        hotbar.buildingController = building;
        hotbar.rangedHandler = ranged;
        hotbar.meleeHandler = melee;
        hotbar.consumablesHandler = consumables;
        // Consumables and building point back at the hotbar, which in turn points at them.
        consumables.inventory = hotbar;
        building.inventory = hotbar;

        // FullInventory before StorageTypesHandler: on OpenInventory with the campfire open, the
        // window must see the storage still open, or it would open itself as the storage closes.
        IS_FullInventory full = Ui("FullInventory", canvas).AddComponent<IS_FullInventory>();
        IS_StorageTypesHandler storageTypes = Ui("StorageTypesHandler", canvas).AddComponent<IS_StorageTypesHandler>();
        GameObject window = Ui("InventoryWindow", full.gameObject);
        for (int i = 0; i < 37; i++)
        {
            // Slots 0 to 4 are children of the hotbar and 5 to 36 of the inventory window, but all
            // 37 share one storage and one list, in index order.
            IS_ItemPlace slot = Place<IS_ItemPlace>("Slot" + i, i < 5 ? hotbar.gameObject : window, inventory);
            slot.usedForInventory = true;
            slot.storageTypesHandler = storageTypes;
            inventory.itemPlaces.Add(slot);
            // Highlights exist only for the hotbar, so highlights[i] belongs to Slot i for i below
            // 5.
            if (i < 5) hotbar.highlights.Add(Text("Highlight" + i, slot.gameObject, "selected").gameObject);
        }
        // the last slot is an ammo pouch: it takes ammo only
        inventory.itemPlaces[36].usingRestrictedItems = true;
        inventory.itemPlaces[36].allowedItemsIDs = new List<int> { 2 };

        // crafting: two themes, the info panel with the product and the needs, 8 possibilities
        GameObject craftingWindow = Ui("CraftingWindow", full.gameObject);
        IS_CraftingController crafting = Ui("CraftingController", craftingWindow).AddComponent<IS_CraftingController>();
        // The crafting places below point at this storage, but none is added to its itemPlaces,
        // which stays empty.
        IS_ItemsStorage craftingStorage = Ui("CraftingStorage", craftingWindow).AddComponent<IS_ItemsStorage>();
        craftingStorage.database = database;
        craftingStorage.itemPlaces = new List<IS_ItemPlace>();
        crafting.inventoryStorage = inventory;
        // Each Recipe lists the product ID, then the needed IDs, and a needed ID can repeat, as 11
        // does in Recipe(13, 11, 11); only the Tools theme starts active.
        crafting.recipesThemes = new List<IS_CraftingTheme> {
            Theme("Theme_Tools", crafting.gameObject, "Tools", true,
                  Recipe(10, 11, 12), Recipe(13, 11, 11), Recipe(2, 12, 12)),
            Theme("Theme_Food", crafting.gameObject, "Food", false,
                  Recipe(7, 1, 1), Recipe(4, 5, 0)) };
        crafting.craftingThemeText = Text("CraftingTheme", craftingWindow);
        GameObject info = Ui("CraftingInfo", craftingWindow);
        IS_CraftingInfoController infoController = info.AddComponent<IS_CraftingInfoController>();
        infoController.rectTransform = (RectTransform)info.transform;
        infoController.originalTime = 0.5f;
        crafting.craftingInfoController = infoController;
        crafting.recipeTitleText = Text("RecipeTitle", info);
        crafting.productPlace = Place<IS_ItemPlace_CraftingProduct>("CraftProduct", info, craftingStorage);
        crafting.productPlace.usingRestrictedItems = true;
        crafting.needsPlaces = new List<IS_ItemPlace_CraftingNeed>();
        crafting.notEnoughColors = new List<GameObject>();
        // Six need places, each paired by index with a NotEnough text.
        for (int i = 0; i < 6; i++)
        {
            crafting.needsPlaces.Add(Place<IS_ItemPlace_CraftingNeed>("CraftNeed" + i, info, craftingStorage));
            crafting.notEnoughColors.Add(Text("NotEnough" + i, info, "missing").gameObject);
        }
        crafting.possibilityPlaces = new List<IS_ItemPlace_PossibilityPlace>();
        // Eight possibility places carry recipeID 0 to 7 and point at the crafting controller.
        for (int i = 0; i < 8; i++)
        {
            var possibility = Place<IS_ItemPlace_PossibilityPlace>("Possibility" + i, craftingWindow, craftingStorage);
            possibility.recipeID = i;
            possibility.craftingController = crafting;
            crafting.possibilityPlaces.Add(possibility);
        }
        // The true argument includes inactive children, so the product, the six needs and the
        // eight possibilities are all marked: 15 places in all.
        foreach (IS_ItemPlace p in craftingWindow.GetComponentsInChildren<IS_ItemPlace>(true))
        {
            p.isOther = true;
            p.usedForInventory = true;   // not a world storage: nothing to write back
        }

        // the item on the mouse, and the tooltip
        GameObject mouse = Ui("MouseItem", full.gameObject);
        IS_MouseItem mouseItem = mouse.AddComponent<IS_MouseItem>();
        mouseItem.database = database;
        mouseItem.rectTransform = (RectTransform)mouse.transform;
        mouseItem.myCanvas = myCanvas;
        mouseItem.graphics = Ui("MouseItemGraphics", mouse);
        mouseItem.graphicsTransform = mouseItem.graphics.transform;
        mouseItem.image = mouseItem.graphics.AddComponent<Image>();
        // The database and the full inventory both hold this one mouse item.
        database.mouseItem = mouseItem;

        IS_TitleShow title = Ui("TitleShow", full.gameObject).AddComponent<IS_TitleShow>();
        title.database = database;
        title.myCanvas = myCanvas;
        title.graphics = Ui("Tooltip", title.gameObject);
        title.graphicsRectTransform = (RectTransform)title.graphics.transform;
        title.text_title = Text("TooltipTitle", title.graphics);
        title.text_desc = Text("TooltipDesc", title.graphics);
        title.graphics.SetActive(false);

        full.craftingPart = craftingWindow;
        full.fullInventoryPart = window;
        full.craftingController = crafting;
        full.playerInventory = hotbar;
        full.mouseItem = mouseItem;
        full.mobileLookImage = mobileLook;
        full.selectItemsButtons = selectButtons;

        // the campfire's storage window: 9 slots
        storageTypes.playerItemsStorage = inventory;
        storageTypes.fullInventory = full;
        storageTypes.playerInventoryItemPlaces = window;   // the backpack shows beside an open storage
        IS_ItemsStorage campfireStorage = Ui("CampfireStorage", storageTypes.gameObject).AddComponent<IS_ItemsStorage>();
        campfireStorage.database = database;
        campfireStorage.itemPlaces = new List<IS_ItemPlace>();
        for (int i = 0; i < 9; i++)
        {
            // Campfire slots are children of their storage and leave usedForInventory unset,
            // unlike the player's slots.
            IS_ItemPlace slot = Place<IS_ItemPlace>("CampfireSlot" + i, campfireStorage.gameObject, campfireStorage);
            slot.storageTypesHandler = storageTypes;
            campfireStorage.itemPlaces.Add(slot);
        }
        // The storage is deactivated only after its nine slots are made, so they exist but start
        // inactive with it.
        campfireStorage.gameObject.SetActive(false);
        storageTypes.storages = new List<IS_ItemsStorage> { campfireStorage };
        raycasts.storageTypesHandler = storageTypes;

        // A new list copies the inventory's places, so adding to it leaves inventory.itemPlaces
        // unchanged; the tooltip ends with 37 + 9 + 15 = 61 places.
        title.itemPlaces = new List<IS_ItemPlace>(inventory.itemPlaces);
        title.itemPlaces.AddRange(campfireStorage.itemPlaces);
        title.itemPlaces.AddRange(craftingWindow.GetComponentsInChildren<IS_ItemPlace>(true));

        // temperature: here so that it registers the receivers and sources that a load creates
        WS_TemperatureGlobalHandler temperatures = Add<WS_TemperatureGlobalHandler>(system, "TemperatureHandler");
        // 1 << 10 is 1024, a mask of the wall layer alone.
        temperatures.layerMask = 1 << WallLayer;
        temperatures.receivers = new List<WS_TemperatureReceiver>();
        temperatures.sources = new List<WS_TemperatureSource>();

        return EngineHost.MakePrefab(root);
    }

    /// <summary>
    /// Gives each place an Image, its storage, itemID -1 and a fresh allowedItemsIDs list; callers
    /// that restrict items set usingRestrictedItems themselves.
    /// </summary>
    static T Place<T>(string name, GameObject parent, IS_ItemsStorage storage) where T : IS_ItemPlace
    {
        GameObject go = Ui(name, parent);
        Image image = go.AddComponent<Image>();
        T place = go.AddComponent<T>();
        place.image = image;
        place.storage = storage;
        place.itemID = -1;
        place.allowedItemsIDs = new List<int>();
        return place;
    }

    static IS_CraftingTheme Theme(string objectName, GameObject parent, string title, bool active, params IS_CraftingRecipe[] recipes)
    {
        IS_CraftingTheme theme = Add<IS_CraftingTheme>(parent, objectName);
        theme.name = title;   // the theme's own name field, which the crafting window shows
        theme.recipes = new List<IS_CraftingRecipe>(recipes);
        theme.gameObject.SetActive(active);
        return theme;
    }

    /// <summary>
    /// Needs keep the order and repeats given.
    /// </summary>
    static IS_CraftingRecipe Recipe(int product, params int[] needs)
    {
        return new IS_CraftingRecipe { product = product, needs = new List<int>(needs) };
    }

    static DS_MeleeWeapon MeleeWeapon(GameObject parent, string name, float damage, float distance, float delay, float between)
    {
        DS_MeleeWeapon w = Add<DS_MeleeWeapon>(parent, name);
        w.damage = damage;
        w.hitDistance = distance;
        w.hitDelay = delay;
        w.timeBetweenHits = between;
        w.swingSound = Clip();
        w.hitSound_Surface = Clip();
        w.hitSound_Organism = Clip();
        return w;
    }

    /// <summary>
    /// Each effect becomes its own prefab, and timeActive is its only setting.
    /// </summary>
    static GameObject Effect(string name, float time)
    {
        GameObject go = Obj(name);
        go.AddComponent<DS_HitEffect>().timeActive = time;
        return EngineHost.MakePrefab(go);
    }

    static GameObject BulletMark()
    {
        return EngineHost.MakePrefab(Obj("BulletMark"));
    }

    // a placeable block standing on the point it is built at
    static GameObject Buildable(string name)
    {
        GameObject go = Obj(name);
        go.tag = "Buildable";
        go.AddComponent<BS_Buildable>();
        Collider c = go.AddComponent<Collider>();
        c.center = new Vector3(0f, 0.5f, 0f);
        return EngineHost.MakePrefab(go);
    }

    // an inspector value the script keeps private
    static void Set(object target, string field, object value)
    {
        // Instance with Public and NonPublic finds the field whatever its access. For an unknown
        // name GetField returns null, and the SetValue call then throws and stops the build.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
