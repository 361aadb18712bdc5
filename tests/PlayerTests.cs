/*
 * Plays the forest world through scripted input and checks what the game does in response. Each
 * test starts with NewGame, then drives the game with Run commands: "send" delivers a message to a
 * named object, "press", "hold", "axis" and "mouse" feed input, and "frames" lets the game
 * advance. It then reads state back through Get<T> by object name. The small helpers wrap the
 * recurring input sequences: turning, walking, slot clicks and opening the inventory. State that
 * lives outside the scene carries between steps and is checked or reset directly: the mouse-lock
 * flag, Time.timeScale, Log and the save slots cached in IS_SaveLoad.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// A world's jobs for the player J7-J22, then the rules they rest on: crafting, reloading, ranged
// damage, consumables, restricted slots, a full inventory and the save/load round trip.
public class PlayerTests : GameTest
{
    /// <summary>
    /// The menu clicks that start a new forest game under the player name Bob. The save lists and
    /// the statistics later show that name. J7 replays these clicks to start a second game after
    /// going back to the main menu.
    /// </summary>
    static readonly string[] StartForest = { "send StartMenu Click_NewGame", "type NameInput Bob", "frames 1",
        "send StartMenu Click_EnteredName", "send StartMenu StartNewGame_ForestWorld" };

    // quarter turns in one frame (positive: right), with the default sensitivity 6.5
    void Turn(float quarters)
    {
        // A quarter turn is 13.846154 axis units, because 13.846154 × 6.5 ≈ 90°, so Turn(1) gives
        // yaw 90 and Turn(-1) gives -90. Invariant culture keeps a dot as the decimal mark in the
        // command whatever the machine's locale. The axis goes back to 0 after one frame so the
        // turn stops there.
        Run("axis Mouse X " + (13.846154f * quarters).ToString(CultureInfo.InvariantCulture), "frames 1", "axis Mouse X 0");
    }

    void Walk(int frames, string axis = "Vertical")
    {
        // Holds the axis at 1 for the given frames and then releases it. "Vertical" moves forward
        // along z and "Horizontal" moves along x; J11 measures about 2 m for 25 frames of walking
        // and about 5 m when sprinting.
        Run("axis " + axis + " 1", "frames " + frames, "axis " + axis + " 0");
    }

    // points at a slot and clicks it: Fire1 swaps with the mouse item, Fire2 drops
    void Click(string slot, string button = "Fire1")
    {
        // The pointer enters before the press so the slot is under the mouse during the frame that
        // handles the click. The exit afterwards leaves no slot hovered for the next call.
        Run("send " + slot + " MousePointerEnter", "press " + button, "frames 1", "send " + slot + " MousePointerExit");
    }

    // opens or closes the inventory window with its button
    void Inventory(bool open) { Assert.NotEqual(open, Get<IS_FullInventory>("FullInventory").isOpened); Run("press OpenInventory", "frames 1"); }
    /// <summary>
    /// Item IDs of every inventory place in storage order; -1 marks an empty place.
    /// </summary>
    int[] Items() { return Get<IS_ItemsStorage>("InventoryStorage").itemPlaces.Select(p => p.itemID).ToArray(); }
    int Slot(int i) { return Get<IS_ItemPlace>("Slot" + i).itemID; }
    /// <summary>
    /// -1 while nothing is held on the mouse.
    /// </summary>
    int Mouse() { return Get<IS_MouseItem>("MouseItem").itemID; }
    GameStatistics Stats() { return Get<GameStatistics>("GameStatistics"); }
    DS_Player Player() { return Get<DS_Player>("PlayerController"); }
    /// <summary>
    /// activeInHierarchy, so an object counts as hidden when any parent is switched off.
    /// </summary>
    bool Shown(string name) { return Get<Transform>(name).gameObject.activeInHierarchy; }
    /// <summary>
    /// Scans by name rather than Get, so it also works for spawned "(Clone)" objects and for
    /// objects that are gone. The null check skips destroyed objects, which compare equal to null
    /// in Unity.
    /// </summary>
    bool Exists(string name) { return EngineHost.SceneObjects.Any(o => o != null && o.name == name); }
    string Text(string name) { return Get<Text>(name).text; }
    /// <summary>
    /// Both ends of the range are inclusive.
    /// </summary>
    static void Near(float expected, float actual, float tolerance = 0.01f) { Assert.InRange(actual, expected - tolerance, expected + tolerance); }

    [Fact]
    public void J7_GameStart_PutsThePlayerInGame_AndShowsAnAdHalfASecondIn()
    {
        // leave a game while the campfire's window holds the mouse: the next game takes it back
        NewGame();
        // Turning right faces the campfire (see J17), so OpenChest opens its storage, and that
        // window frees the mouse.
        Turn(1);
        Run("press OpenChest", "frames 1");
        Assert.False(IS_MouseLockController.isInGame);
        // Leaves for the main menu while the campfire window still holds the mouse.
        Run("press Open_Close_InGameMenu", "frames 1", "send InGameMenu Click_MainMenu", "frames 1");

        // Cleared so that only the second game's log lines are checked below.
        Log.Clear();
        Run(StartForest);
        // After 20 frames the player is back in game, time runs normally and no ad has shown yet.
        Run("frames 20");
        Assert.True(IS_MouseLockController.isInGame);
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain(Log, l => l.StartsWith("[ads]"));
        Run("frames 10");
        Assert.Single(Log, "[ads] AppLovin: showing full screen interstitial");   // the second game's ad: the next network
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J8_InGameMenu_ClosesTheInventory_StopsTimeAfterItsAd_AndReopensPlay()
    {
        NewGame();
        // Opens and closes the in-game menu at once, then waits past the ad delay.
        Run("press Open_Close_InGameMenu", "frames 1", "press Open_Close_InGameMenu", "frames 40");
        Assert.Equal(1f, Time.timeScale);   // a quick close cancels the ad's pause
        Inventory(true);
        // Opening the in-game menu closes the inventory window.
        Run("press Open_Close_InGameMenu", "frames 1");
        Assert.False(Get<IS_FullInventory>("FullInventory").isOpened);
        Assert.True(Shown("InGameMenu_Main"));
        // The pause comes with the ad: time still runs 20 frames after the menu opened and has
        // stopped by frame 30.
        Run("frames 20");
        Assert.Equal(1f, Time.timeScale);
        Run("frames 10");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(Log, l => l.StartsWith("[ads] AppLovin"));

        // The "pauzaa" message leaves the menu: it hides the menu and restores normal time.
        Run("send PlayerController pauzaa", "frames 1");
        Assert.False(Shown("InGameMenu_Main"));
        Assert.Equal(1f, Time.timeScale);
        Run("press Open_Close_InGameMenu", "frames 1", "send InGameMenu Click_MainMenu", "frames 1");
        Assert.Equal("StartMenu", Application.loadedLevelName);
    }

    [Fact]
    public void J9_Save_ListsTheSlots_AndWritesTheGameToTheSlotsFile()
    {
        NewGame();
        // Click_Save opens the slot list, which shows empty slots as "not saved yet".
        Run("press Open_Close_InGameMenu", "frames 1", "send InGameMenu Click_Save");
        Assert.Contains("SaveSlot2: not saved yet", Screen());
        Run("send InGameMenu_Save Save_02", "frames 1");

        // Clearing the cached slot makes the list, and the values checked below, come from what
        // was read back from the file, not from the object that was just saved.
        IS_SaveLoad.savedGame_02 = null;
        Run("send InGameMenu Click_Back", "send InGameMenu Click_Save");   // the list reads the files
        string screen = Screen();
        Assert.Contains("SaveSlot2: Bob", screen);
        Assert.Contains("SaveSlot1: not saved yet", screen);
        IS_Game saved = IS_SaveLoad.savedGame_02;
        Assert.Equal("Forest", saved.worldID.worldName);
        Vector3 p = Player().transform.position;
        Assert.True(Vector3.Distance(p, new Vector3(saved.players[0].posX, saved.players[0].posY, saved.players[0].posZ)) < 0.01f);
        Assert.Equal(Items(), saved.inventoryStorage.itemsIDs);
        // A new forest game holds 3 item drops, 1 physical storage (the campfire) and 3 AIs.
        Assert.Equal(new[] { 3, 1, 3 }, new[] { saved.itemDrops.Count, saved.physicalStorages.Count, saved.AIs.Count });
    }

    [Fact]
    public void J10_Load_ReloadsASavedSlotsWorld_AndAnEmptySlotLoadsNothing()
    {
        NewGame();
        // The saved yaw is therefore 90°, which is checked after loading.
        Turn(1);
        Vector3 saved = Player().transform.position;
        // Saves to slot 2, returns to play and opens the inventory so the next click can change
        // the world after the save.
        Run("press Open_Close_InGameMenu", "frames 1", "send InGameMenu Click_Save", "send InGameMenu_Save Save_02", "frames 1",
            "frames 30", "send InGameMenu Click_Back", "press Open_Close_InGameMenu", "frames 1", "press OpenInventory", "frames 1");
        // Drops the item in slot 0, then closes the inventory and walks away, so position and
        // inventory both differ from the save.
        Click("Slot0", "Fire2");
        Run("press OpenInventory", "frames 1");
        Walk(25);
        GameObject before = Player().gameObject;

        Run("press Open_Close_InGameMenu", "frames 1", "send InGameMenu Click_Load");
        Assert.Contains("LoadSlot2: Bob", Screen());
        // Slot 1 was never saved: two frames later the same player object still exists.
        Run("send InGameMenu_Load Load_01", "frames 2");
        Assert.True(before != null);
        Run("send InGameMenu_Load Load_02", "frames 3");
        // Loading slot 2 reloads the level, so the old player object is destroyed and now compares
        // equal to null.
        Assert.True(before == null);
        Assert.Equal("Forest_NewGame", Application.loadedLevelName);
        Assert.True(Vector3.Distance(saved, Player().transform.position) < 0.01f);
        Near(90f, Player().transform.eulerAngles.y);
        // The item dropped after saving is back in slot 0.
        Assert.Equal(9, Slot(0));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J11_Movement_WalksRunsJumpsAndLooks_CountingDistancesAndJumps()
    {
        NewGame();
        Transform player = Player().transform;
        Vector3 start = player.position;
        Walk(25);
        // 25 frames of walking cover about 2 m along z and count only as distance walked.
        Near(2f, player.position.z - start.z, 0.1f);
        Near(2f, Stats().distanceWalked, 0.1f);
        Assert.Equal(0f, Stats().distanceRan);

        // Sprinting is switched on by message around the strafe, so those 5 m count as distance
        // ran.
        Run("send PlayerController ClickedDownSprint");
        Walk(25, "Horizontal");
        Run("send PlayerController ClickedUpSprint");
        Near(5f, player.position.x - start.x, 0.1f);
        Near(5f, Stats().distanceRan, 0.1f);

        // Ten frames after the jump the player is over 0.5 m up; 40 frames later they are back at
        // the start height.
        Run("press Jump", "frames 10");
        Assert.True(player.position.y > start.y + 0.5f);
        Assert.Equal(1, Stats().timesJumped);
        Run("frames 40");
        Near(start.y, player.position.y, 0.05f);

        Turn(1);
        Near(90f, player.eulerAngles.y);
        // Mouse Y 2 × sensitivity 6.5 = 13° up, so the camera pitch reads 360 − 13 = 347°.
        Run("axis Mouse Y 2", "frames 1", "axis Mouse Y 0");
        Near(347f, Get<Transform>("FirstPersonCharacter").localEulerAngles.x, 0.1f);
    }

    [Fact]
    public void J12_InventoryWindow_OpensSlowedAndLocked_AndClosingReturnsTheMouseItem()
    {
        NewGame();
        // The look sensitivities are read from the same MouseLook object before and after opening
        // the window.
        MouseLook look = Get<FirstPersonController>("PlayerController").m_MouseLook;
        Inventory(true);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(new[] { 0f, 0f }, new[] { look.XSensitivity, look.YSensitivity });
        Assert.True(Shown("InventoryWindow") && Shown("CraftingWindow"));
        // Picks the item with ID 10 from slot 1 onto the mouse.
        Click("Slot1");
        Assert.Equal(new[] { 10, -1 }, new[] { Mouse(), Slot(1) });

        Inventory(false);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { 6.5f, 6.5f }, new[] { look.XSensitivity, look.YSensitivity });
        Assert.False(Shown("InventoryWindow") || Shown("CraftingWindow"));
        // Closing the window puts the held item back into slot 1 rather than dropping it.
        Assert.Equal(new[] { -1, 10 }, new[] { Mouse(), Slot(1) });
    }

    [Fact]
    public void J13_ItemSlots_SwapWithTheMouse_Drop_ShowTooltips_AndTheMouseItemFollows()
    {
        NewGame();
        Inventory(true);
        // Slot 5 holds water (ID 0), which goes onto the mouse.
        Click("Slot5");
        Assert.Equal(new[] { 0, -1 }, new[] { Mouse(), Slot(5) });
        Click("Slot36");   // the ammo pouch refuses water
        Assert.Equal(new[] { 0, -1 }, new[] { Mouse(), Slot(36) });
        // Slot 6 holds ammo (ID 2): the click swaps it with the water on the mouse.
        Click("Slot6");
        Assert.Equal(new[] { 2, 0 }, new[] { Mouse(), Slot(6) });
        Click("Slot30", "Fire2");   // an empty slot drops nothing
        Assert.Equal(0, Stats().itemsDropped);

        // The held item's graphic follows the pointer to the exact screen pixel.
        Run("mouse 650 420", "frames 1");
        Vector3 at = Get<Transform>("MouseItem").position;
        Assert.Equal(new[] { 650f, 420f }, new[] { at.x, at.y });
        Assert.True(Shown("MouseItemGraphics"));

        // Hovering slot 7 (the energy drink) fills the tooltip from that item.
        Run("send Slot7 MousePointerEnter", "frames 1");
        Assert.True(Shown("Tooltip"));
        Assert.Equal("Energy drink", Text("TooltipTitle"));
        Assert.Equal("Fizzy: +5 hunger.", Text("TooltipDesc"));
        // The drop position is read before the drop so the spawned item can be compared with it.
        Vector3 dropAt = Get<Transform>("ItemDropPosition").position;
        // Fire2 drops the hovered slot's item: the slot empties, the drop is counted and the item
        // spawns within 0.1 m of the drop position.
        Run("press Fire2", "frames 1");
        Assert.Equal(-1, Slot(7));
        Assert.Equal(1, Stats().itemsDropped);
        Assert.True(Vector3.Distance(dropAt, Get<Transform>("ItemDrop_Energydrink(Clone)").position) < 0.1f);
    }

    [Fact]
    public void J14_Hotbar_PutsTheSelectedItemInHand_WithItsHandler()
    {
        NewGame();
        IS_Inventory hotbar = Get<IS_Inventory>("Hotbar");
        Transform hand = Get<Transform>("HandItemPlace");
        DS_MeleeHandler melee = hotbar.meleeHandler;
        // Hotbar slot 0 starts with the pistol, so the ranged handler is the one in use.
        Assert.True(hotbar.rangedHandler.inUsing);
        Assert.Equal("Hold_Pistol(Clone)", hand.GetChild(0).name);

        // Scrolling down selects the next hotbar slot, the axe: the melee handler takes over with
        // weapon 0 and the highlight moves.
        Run("axis Mouse ScrollWheel -1", "frames 1", "axis Mouse ScrollWheel 0");
        Assert.Equal(1, hotbar.currentSelected);
        Assert.True(melee.inUsing && !hotbar.rangedHandler.inUsing);
        Assert.Equal(0, melee.currentWeaponID);
        Assert.Equal("Hold_Axe(Clone)", hand.GetChild(0).name);
        Assert.True(Shown("Highlight1") && !Shown("Highlight0"));
        // One frame later the ammo counter has gone from the screen.
        Run("frames 1");
        Assert.DoesNotContain("AmmoText", Screen());

        // Hotbar index 2 holds the wood block and switches to building; index 3 holds the apple
        // (consumable 1).
        Run("send Hotbar Clicked_Select_03");
        Assert.True(hotbar.buildingController.isBuilding && !melee.inUsing);
        Run("send Hotbar Clicked_Select_04");
        Assert.True(hotbar.consumablesHandler.inUsing && !hotbar.buildingController.isBuilding);
        Assert.Equal(1, hotbar.consumablesHandler.currentConsumableID);

        // the apple eaten, the hand is empty: fists
        Run("send FirstPersonCharacter ClickedConsumeItem", "frames 30");
        // With the hand empty, melee comes back with weapon -1 and no held model.
        Assert.True(melee.inUsing && !hotbar.consumablesHandler.inUsing);
        Assert.Equal(-1, melee.currentWeaponID);
        Assert.Equal(0, hand.childCount);
    }

    [Fact]
    public void J15_PickUp_ShowsTheItemInReach_AndPicksItIntoTheInventory()
    {
        NewGame();
        // Forty frames forward bring the table's apple within reach, which shows the pick prompt
        // and button.
        Walk(40);
        Assert.Contains("PickText: Press Pick to pickup Apple", Screen());
        Assert.True(Shown("PickButton"));
        Run("press PickItem", "frames 1");
        Assert.Equal(1, Slot(15));
        // Picking removes the apple from the world and counts it.
        Assert.False(Exists("TableApple"));
        Assert.Equal(1, Stats().itemsPicked);
    }

    [Fact]
    public void J16_Crafting_ShowsThemesAndRecipes_AndCraftsFromTheInventory()
    {
        NewGame();
        Inventory(true);
        // Item IDs of the visible recipe places among the eight, in order; hidden places are left
        // out, so the length is the number of recipes in the theme.
        Func<int[]> possibilities = () => Enumerable.Range(0, 8).Where(i => Shown("Possibility" + i)).Select(i => Get<IS_ItemPlace>("Possibility" + i).itemID).ToArray();
        Assert.Equal("Tools", Text("CraftingTheme"));
        // The themes step from Tools to Food and back again.
        Run("send CraftingController NextTheme");
        Assert.Equal("Food", Text("CraftingTheme"));
        Assert.Equal(new[] { 7, 4 }, possibilities());
        Run("send CraftingController PreviousTheme");
        Assert.Equal(new[] { 10, 13, 2 }, possibilities());

        IS_CraftingInfoController info = Get<IS_CraftingInfoController>("CraftingInfo");
        // The apple from slot 3 goes onto the mouse before the Wooden block recipe (ID 13) is
        // opened.
        Click("Slot3");
        Click("Possibility1");
        Run("frames 1");
        Assert.True(info.isOpening);
        Assert.Equal("Wooden block", Text("RecipeTitle"));
        // The recipe needs two of item 11; the third ingredient place is empty (-1).
        Assert.Equal(new[] { 11, 11, -1 }, Enumerable.Range(0, 3).Select(i => Get<IS_ItemPlace>("CraftNeed" + i).itemID));
        Assert.False(Shown("NotEnough0") || Shown("NotEnough1"));
        Click("CraftProduct");   // the apple on the mouse stays there
        // Nothing is crafted while the mouse is busy: slot 12 keeps its 11 and the counter stays
        // at 0.
        Assert.Equal(new[] { 1, 11, 0 }, new[] { Mouse(), Slot(12), Stats().itemsCrafted });
        // Puts the apple back in slot 3, so the mouse is free for the product.
        Click("Slot3");
        Click("CraftProduct");
        Assert.Equal(13, Mouse());
        // Crafting takes both 11s, from slots 12 and 13, and puts the block (ID 13) on the mouse.
        Assert.Equal(new[] { -1, -1 }, new[] { Slot(12), Slot(13) });
        Assert.Equal(1, Stats().itemsCrafted);
        Assert.True(info.isClosing);
    }

    [Fact]
    public void J17_CampfireStorage_OpensWithItsItems_MovesItemsBothWays_AndCloses()
    {
        NewGame();
        // Faces the campfire, so OpenChest opens its storage together with the inventory.
        Turn(1);
        Run("press OpenChest", "frames 1");
        IS_ItemsStoragePhysical fire = Get<IS_ItemsStoragePhysical>("Campfire");
        Assert.True(Shown("CampfireStorage") && Shown("InventoryWindow"));
        Assert.Equal(new[] { 11, 8, 6, -1 }, Enumerable.Range(0, 4).Select(i => Get<IS_ItemPlace>("CampfireSlot" + i).itemID));

        // Moves the campfire's item 8 from place 1 to the empty place 3 through the mouse.
        Click("CampfireSlot1");
        Click("CampfireSlot3");
        // While FastItemReposition is held, a click moves an item straight across to the other
        // storage without using the mouse.
        Run("hold FastItemReposition");
        Click("CampfireSlot0");   // straight into the inventory
        Run("frames 1");
        Click("Slot5");           // and the water straight into the campfire
        Run("release FastItemReposition", "frames 1");
        Assert.Equal(new[] { 11, -1, -1 }, new[] { Slot(15), Slot(5), Mouse() });
        // Campfire places 0 to 4 now hold water, empty, 6, 8, empty.
        Assert.Equal(new[] { 0, -1, 6, 8, -1 }, fire.itemsIDs.Take(5));

        // OpenChest toggles: a second press closes both windows and gives the mouse back to play.
        Run("press OpenChest", "frames 1");
        Assert.False(Shown("CampfireStorage") || Shown("InventoryWindow"));
        Assert.True(IS_MouseLockController.isInGame);
        Run("frames 1", "press OpenChest", "frames 1");
        Assert.True(Shown("CampfireStorage"));
        // The inventory button also closes the campfire storage along with the inventory.
        Run("press OpenInventory", "frames 1");
        Assert.False(Shown("CampfireStorage") || Get<IS_FullInventory>("FullInventory").isOpened);
    }

    [Fact]
    public void J18_RangedWeapon_ClicksEmpty_Reloads_AndShootsAlongTheView()
    {
        NewGame();
        DS_RangedHandler gun = Get<DS_RangedHandler>("FirstPersonCharacter");
        // Shooting with an empty clip plays the weapon's empty-shot sound.
        Run("send FirstPersonCharacter ClickedShoot");
        Assert.Same(Get<DS_RangedWeapon>("Pistol").emptyShootSound, gun.GetComponent<AudioSource>().clip);
        // The reload is still in progress after 70 frames (0/30) and done by 80: the clip takes 12
        // of the 30, shown as loaded/left.
        Run("press Reload", "frames 70");
        Assert.Contains("AmmoText: 0/30", Screen());
        Run("frames 10");
        Assert.Contains("AmmoText: 12/18", Screen());

        // Turning left faces the zombie; the shot leaves it with 60–70 of its 100 health, since
        // damage falls with distance (see RangedDamage).
        Turn(-1);
        Run("send FirstPersonCharacter ClickedShoot", "frames 1");
        Assert.InRange(Get<AI_Character>("Zombie").health, 60f, 70f);
        Assert.True(Exists("HitEffect(Clone)") && Exists("MuzzleFlash(Clone)"));
        Assert.Equal(1, Stats().shotsShooted);
        Assert.Contains("AmmoText: 11/18", Screen());

        // Mouse Y -6 looks 39° down (6 × 6.5). After 15 frames for the gun to be ready, the shot
        // strikes the ground and leaves a miss effect and a bullet mark.
        Run("axis Mouse Y -6", "frames 1", "axis Mouse Y 0", "frames 15", "send FirstPersonCharacter ClickedShoot", "frames 1");
        Assert.True(Exists("MissEffect(Clone)") && Exists("BulletMark(Clone)"));
        // The hit, miss and muzzle effects are gone within 240 frames; the bullet mark outlasts
        // them and is gone 15 frames later.
        Run("frames 240");
        Assert.True(Exists("BulletMark(Clone)"));
        Assert.False(Exists("HitEffect(Clone)") || Exists("MissEffect(Clone)") || Exists("MuzzleFlash(Clone)"));
        Run("frames 15");
        Assert.False(Exists("BulletMark(Clone)"));

        // Mouse Y 12 from 39° down ends 39° up, so the shot goes into the sky.
        Run("axis Mouse Y 12", "frames 1", "axis Mouse Y 0", "frames 15", "send FirstPersonCharacter ClickedShoot", "frames 1");
        Assert.Equal(3, Stats().shotsShooted);   // a shot at the sky counts too
    }

    [Fact]
    public void J19_Melee_HitsWhatIsInReachAfterTheDelay_AndWaitsBetweenHits()
    {
        NewGame();
        // Hotbar index 1 is the axe; a swing with nothing in reach counts no hit.
        Run("send Hotbar Clicked_Select_02", "send FirstPersonCharacter ClickedHit", "frames 40");
        Assert.Equal(0, Stats().hitsHitted);   // a swing at the air hits nothing
        Turn(-1);
        // Faces the zombie and walks 155 frames until it is within reach.
        Walk(155);
        AI_Character zombie = Get<AI_Character>("Zombie");
        Run("send FirstPersonCharacter ClickedHit", "frames 10");
        // The hit lands after a delay: health is still 100 at 10 frames and 65 at 20, so each hit
        // does 35.
        Assert.Equal(100f, zombie.health);
        Run("frames 10");
        Assert.Equal(65f, zombie.health);
        Assert.Equal(1, Stats().hitsHitted);
        Assert.True(Exists("HitEffect(Clone)"));
        // A swing 20 frames after the first hit is ignored; one 60 frames after it lands, taking
        // 65 down to 30.
        Run("send FirstPersonCharacter ClickedHit", "frames 20");
        Assert.Equal(65f, zombie.health);
        Run("frames 20", "send FirstPersonCharacter ClickedHit", "frames 20");
        Assert.Equal(30f, zombie.health);
    }

    [Fact]
    public void J20_Consumables_TheDeadChickenCostsHealth_UnlocksItsAchievement_AndIsGone()
    {
        NewGame();
        // Hotbar index 4 holds the dead chicken: eating it costs 5 health, unlocks achievement 7
        // and empties slot 4.
        Run("send Hotbar Clicked_Select_05", "press ConsumeItem", "frames 1");
        Assert.Equal(95f, Player().health);
        Assert.True(Get<AchievementsHandler>("Canvas_Achievements").achievements[7].unlocked);
        Assert.Equal(-1, Slot(4));
        Run("frames 1");
        // One frame later the consumables handler is no longer in use.
        Assert.False(Get<DS_ConsumablesHandler>("FirstPersonCharacter").inUsing);
    }

    [Fact]
    public void J21_Building_PlacesTheBlockWhereThePlayerLooks()
    {
        NewGame();
        // Selects the wood block, looks 39° down and builds.
        Run("send Hotbar Clicked_Select_03", "axis Mouse Y -6", "frames 1", "axis Mouse Y 0", "send FirstPersonCharacter ClickedBuild");
        Transform eye = Get<Transform>("FirstPersonCharacter");
        // The point where the view ray meets height 0: eye + forward × (eye.y / −forward.y). For
        // example, an eye at 1.8 m with forward.y −0.63 gives a ray length of about 2.86 m.
        Vector3 looked = eye.position + eye.forward * (eye.position.y / -eye.forward.y);
        Assert.True(Vector3.Distance(looked, Get<Transform>("WoodBlock(Clone)").position) < 0.01f);
        Assert.Equal(1, Stats().buildablesBuilded);
        // Building uses up the block in hotbar slot 2.
        Assert.Equal(-1, Slot(2));
    }

    [Fact]
    public void J22_SurvivalStats_FallAndShow_AHitFlashes_AndTheHudShowsTemperature()
    {
        NewGame();
        DS_Player player = Player();
        Assert.Equal(0f, Stats().healthLost);   // no loss of -100 counted in the first frame
        // NewGame already runs at least one frame: hunger and hydration are below 100, the loss is
        // counted and the HUD shows the truncated hunger.
        Assert.True(player.hunger < 100f && player.hydration < 100f && Stats().hungerLost > 0f);
        Assert.Contains("HungerText: " + (int)player.hunger, Screen());

        // A 10-point hit counts 10 health lost, starts the ouch effect and sound, and the HUD
        // reads 90.
        Run("send PlayerController ReceiveHit 10", "frames 1");
        Assert.Equal(10f, Stats().healthLost, 3);
        Assert.True(Get<DS_OuchEffect>("OuchEffect").inEffect);
        Assert.True(player.audioSource.isPlaying && player.audioSource.clip == player.ouchSound);
        Assert.Contains("HealthText: 90", Screen());

        // by the campfire the player warms up, and the HUD shows it
        Walk(40, "Horizontal");
        float warmth = player.temperatureReceiver.currentTemperature;
        Assert.True(warmth > 21f);
        // The HUD number may be the truncated temperature or one below it.
        Assert.InRange(int.Parse(Text("TemperatureText").Split(' ')[0]), (int)warmth - 1, (int)warmth);
        Assert.EndsWith(" °C", Text("TemperatureText"));
    }

    // ---- the rules the jobs rest on ----

    [Fact]
    public void Crafting_MarksMissingAndTwiceNeededIngredients_AndGivesTheProductOnlyWithAll()
    {
        NewGame();
        Inventory(true);
        // canPick tells whether the product can be taken with the ingredients at hand.
        IS_ItemPlace_CraftingProduct product = Get<IS_ItemPlace_CraftingProduct>("CraftProduct");
        Click("Possibility2");   // ammo from two stones, with one stone
        // The first stone is marked as present and the second as missing.
        Assert.True(!Shown("NotEnough0") && Shown("NotEnough1") && !product.canPick);
        int[] before = Items();
        // Clicking the product without every ingredient gives nothing and leaves the inventory
        // unchanged.
        Click("CraftProduct");
        Assert.Equal(-1, Mouse());
        Assert.Equal(before, Items());
        Assert.Equal(0, Stats().itemsCrafted);

        // the table's apple, water and stone picked: two stones
        Inventory(false);
        Walk(40);
        Run("press PickItem", "frames 1", "press PickItem", "frames 1", "press PickItem", "frames 1");
        // The third pick puts the second stone (ID 12) into slot 17.
        Assert.Equal(12, Slot(17));
        Inventory(true);
        Click("Possibility2");
        Assert.True(!Shown("NotEnough1") && product.canPick);
        Click("CraftProduct");
        // Crafting takes both stones, from slots 14 and 17, and gives ammo (ID 2); the first 14
        // places are unchanged.
        Assert.Equal(2, Mouse());
        Assert.Equal(new[] { -1, -1 }, new[] { Slot(14), Slot(17) });
        Assert.Equal(before.Take(14), Items().Take(14));

        Click("Possibility0");   // the axe now misses its stone
        Assert.True(!Shown("NotEnough0") && Shown("NotEnough1") && !product.canPick);
    }

    [Fact]
    public void Reload_TakesOnlyWhatTheClipMisses_AndWhatIsLeftWhenTooLittle()
    {
        NewGame();
        DS_RangedHandler gun = Get<DS_RangedHandler>("FirstPersonCharacter");
        // Index 0 holds the pistol's spare bullets.
        List<int> left = Get<DS_BulletsStorage>("BulletsStorage").bulletsLeft;
        // Sixteen frames after each shot give the gun time to be ready again, as J18 does with 15
        // + 1.
        Action<int> shoot = n => { for (int i = 0; i < n; i++) Run("send FirstPersonCharacter ClickedShoot", "frames 16"); };
        // Each reload waits 80 frames, past the reload time seen in J18.
        Run("send FirstPersonCharacter ClickedReload", "frames 80");
        Assert.Equal(new[] { 12, 18 }, new[] { gun.loadedClips[0], left[0] });
        shoot(3);
        Run("send FirstPersonCharacter ClickedReload", "frames 80");
        // After 3 shots the clip lacks 3, so 18 − 3 = 15 spare are left and the clip is 12 again.
        Assert.Equal(new[] { 12, 15 }, new[] { gun.loadedClips[0], left[0] });
        shoot(12);
        Run("send FirstPersonCharacter ClickedReload", "frames 80");
        // Twelve shots empty the clip, so the reload takes 12 of the 15 and leaves 3.
        Assert.Equal(new[] { 12, 3 }, new[] { gun.loadedClips[0], left[0] });
        shoot(5);
        Run("send FirstPersonCharacter ClickedReload", "frames 80");   // misses 5, has 3
        Assert.Equal(new[] { 10, 0 }, new[] { gun.loadedClips[0], left[0] });
        // With no spare bullets a reload changes nothing.
        Run("send FirstPersonCharacter ClickedReload", "frames 80");
        Assert.Equal(new[] { 10, 0 }, new[] { gun.loadedClips[0], left[0] });
    }

    [Fact]
    public void RangedDamage_FallsWithDistance()
    {
        NewGame();
        Run("press Reload", "frames 80");
        Turn(-1);
        AI_Character zombie = Get<AI_Character>("Zombie");
        Transform eye = Get<Transform>("FirstPersonCharacter");
        // the pistol: 40 damage, less by half of it at its 50 m reach; the zombie's face is at x -14.5
        Func<float> damage = () => 40f - (eye.position.x + 14.5f) / 50f * 0.5f * 40f;
        // Damage expected at the start position. For example, 10 m from the face gives 40 − 10/50
        // × 0.5 × 40 = 36.
        float far = damage();
        Run("send FirstPersonCharacter ClickedShoot", "frames 1");
        Near(100f - far, zombie.health);
        // After walking 110 frames toward the zombie the shot must do more than 3 points beyond
        // the far one.
        Walk(110);
        float near = damage(), health = zombie.health;
        Run("send FirstPersonCharacter ClickedShoot", "frames 1");
        Near(health - near, zombie.health);
        Assert.True(near > far + 3f);
    }

    [Fact]
    public void Consumables_ChangeTheStatsAsCoded_ForEachId()
    {
        NewGame();
        DS_Player p = Player();
        List<int> bullets = Get<DS_BulletsStorage>("BulletsStorage").bulletsLeft;
        // eats what is in hotbar slot 4 (index 3); health, hunger, hydration and ammo change by
        Func<float[]> eat = () =>
        {
            // The bullet count is read as a float so all four changes come out in one array.
            float[] before = { p.health, p.hunger, p.hydration, bullets[0] };
            Run("send FirstPersonCharacter ClickedConsumeItem");
            float[] change = { p.health - before[0], p.hunger - before[1], p.hydration - before[2], bullets[0] - before[3] };
            // Every consume empties hotbar slot 3.
            Assert.Equal(-1, Slot(3));
            // Rounding to 3 decimals removes float noise, so the exact comparisons below work.
            return change.Select(c => (float)Math.Round(c, 3)).ToArray();
        };
        var changes = new Dictionary<int, float[]>();
        Run("send Hotbar Clicked_Select_04");
        changes[1] = eat();
        // water, ammo, energy drink, medkit, bandage, cheese, grey mystery: into slot 4 by the mouse
        for (int slot = 5; slot <= 11; slot++)
        {
            // The ID is read before the item moves, to key its changes.
            int id = Slot(slot);
            Inventory(true);
            // Moves the item onto the mouse and then into slot 3, which the last consume emptied.
            Click("Slot" + slot);
            Click("Slot3");
            Inventory(false);
            Run("send Hotbar Clicked_Select_04");
            changes[id] = eat();
        }
        Assert.Equal(new float[] { 0, 0, 50, 0 }, changes[0]);
        Assert.Equal(new float[] { 0, 35, 0, 0 }, changes[1]);
        Assert.Equal(new float[] { 0, 0, 0, 30 }, changes[2]);
        Assert.Equal(new float[] { 0, 5, 0, 0 }, changes[3]);
        Assert.Equal(new float[] { 40, 0, 0, 0 }, changes[4]);
        Assert.Equal(new float[] { 60, 0, 0, 0 }, changes[5]);
        Assert.Equal(new float[] { 2, 5, 10, 0 }, changes[6]);
        // ID 7 changes health either by +20 or by −10; its hunger, hydration and ammo changes are
        // fixed.
        Assert.Contains(changes[7][0], new float[] { 20, -10 });
        Assert.Equal(new float[] { 15, 4, 0 }, changes[7].Skip(1));

        Run("send Hotbar Clicked_Select_05", "frames 1");
        float[] chicken = { p.health, p.hunger, p.hydration };
        Run("send FirstPersonCharacter ClickedConsumeItem");
        // The chicken's changes are measured against the values just before consuming: −5 health,
        // +20 hunger, +15 hydration.
        Assert.Equal(new float[] { -5, 20, 15 }, new[] { p.health, p.hunger, p.hydration }.Select((v, i) => (float)Math.Round(v - chicken[i], 3)));
    }

    [Fact]
    public void RestrictedSlot_TakesItsItems_GivesThemBack_AndIsFilledByPickingThem()
    {
        NewGame();
        Inventory(true);
        // Ammo from slot 6 goes into the restricted slot 36 and leaves the mouse empty.
        Click("Slot6");
        Click("Slot36");
        Assert.Equal(new[] { -1, 2 }, new[] { Mouse(), Slot(36) });
        Click("Slot36");   // to an empty mouse
        Assert.Equal(new[] { 2, -1 }, new[] { Mouse(), Slot(36) });

        // the ammo dropped, the backpack filled: picking it up fills the pouch
        Click("Slot6");
        Click("Slot6", "Fire2");
        Inventory(false);
        IS_ItemsStorage inventory = Get<IS_ItemsStorage>("InventoryStorage");
        // GetItem(12) is repeated until it returns false, filling every place that takes a stone;
        // the pouch takes none, so it stays empty.
        while (inventory.GetItem(12)) { }
        Assert.Equal(-1, Slot(36));
        // After 30 frames the player looks down 46.8° (7.2 × 6.5) toward the dropped ammo, and the
        // pick puts it into the pouch.
        Run("frames 30", "axis Mouse Y -7.2", "frames 1", "axis Mouse Y 0", "press PickItem", "frames 1");
        Assert.Equal(2, Slot(36));
        Assert.False(Exists("ItemDrop_Ammo(Clone)"));
    }

    [Fact]
    public void FullInventory_LeavesTheDropOnPickUp_AndDropsTheMouseItemOnClosing()
    {
        NewGame();
        IS_ItemsStorage inventory = Get<IS_ItemsStorage>("InventoryStorage");
        while (inventory.GetItem(12)) { }   // all but the ammo pouch
        // The filled inventory, kept for comparison after the failed pick.
        int[] full = Items();
        Walk(40);
        Run("press PickItem", "frames 1");
        // With no free place the pick fails: the apple stays on the table, the inventory is
        // unchanged and nothing is counted.
        Assert.True(Exists("TableApple"));
        Assert.Equal(full, Items());
        Assert.Equal(0, Stats().itemsPicked);

        // the pistol on the mouse, and the apple picked into its slot
        Inventory(true);
        // Lifting the pistol frees slot 0, which the apple then fills.
        Click("Slot0");
        Run("press PickItem", "frames 1");
        Assert.Equal(1, Slot(0));
        // With the inventory full, closing the window drops the held pistol at the drop position
        // instead of returning it (compare J12).
        Inventory(false);
        Assert.Equal(-1, Mouse());
        Assert.Equal(1, Stats().itemsDropped);
        Assert.True(Vector3.Distance(Get<Transform>("ItemDropPosition").position, Get<Transform>("ItemDrop_Pistol(Clone)").position) < 0.1f);
    }

    // every part IS_Game keeps, as the world shows it: name -> numbers
    Dictionary<string, float[]> Parts()
    {
        // World position as x, y, z; every row below ends with these.
        float[] At(Component c) { Vector3 v = c.transform.position; return new[] { v.x, v.y, v.z }; }
        void Rows<T>(Dictionary<string, float[]> parts, string name, Func<T, float[]> row) where T : Component
        {
            // Rows sort by z, then by x, each rounded to 0.1 m, so tiny shifts after loading do
            // not reorder them. For example, z 3.04 and 3.01 both round to 30 and the tie goes to
            // x.
            float[][] rows = UnityEngine.Object.FindObjectsOfType<T>().Select(row).OrderBy(r => Math.Round(r[r.Length - 1] * 10)).ThenBy(r => Math.Round(r[r.Length - 3] * 10)).ToArray();
            // The count is stored under the bare name, and the rows under the name plus their
            // index.
            parts[name] = new float[] { rows.Length };
            for (int i = 0; i < rows.Length; i++) parts[name + i] = rows[i];
        }
        DS_Player p = Player();
        GameStatistics g = Stats();
        // Holds the player's position and yaw, inventory, time of day, achievements, vital stats,
        // statistics and bullets.
        var parts = new Dictionary<string, float[]> {
            ["player"] = At(p).Concat(new[] { p.transform.eulerAngles.y }).ToArray(),
            ["inventory"] = Items().Select(i => (float)i).ToArray(),
            ["daytime"] = new[] { UnityEngine.Object.FindObjectOfType<WS_DayNightCycle>().currentTime },
            ["achievements"] = Get<AchievementsHandler>("Canvas_Achievements").achievements.Select(a => a.unlocked ? 1f : 0f).ToArray(),
            ["player stats"] = new[] { p.health, p.hunger, p.hydration },
            ["statistics"] = new float[] { g.zombiesKilled, g.itemsPicked, g.itemsDropped, g.buildablesBuilded, g.shotsShooted, g.timesJumped,
                g.itemsCrafted, g.hitsHitted, g.distanceWalked, g.distanceRan, g.healthLost, g.hungerLost, g.hydrationLost, g.timePlayed },
            ["bullets"] = new float[] { Get<DS_RangedHandler>("FirstPersonCharacter").loadedClips[0] }
                .Concat(Get<DS_BulletsStorage>("BulletsStorage").bulletsLeft.Select(b => (float)b)).ToArray(),
        };
        Rows<IS_ItemDrop>(parts, "item drop", d => new float[] { d.itemID }.Concat(At(d)).ToArray());
        // Each storage row holds its item IDs, its storage type and look type, then its position.
        Rows<IS_ItemsStoragePhysical>(parts, "storage", s => s.itemsIDs.Select(i => (float)i).Concat(new float[] { s.storageType, s.storageLookType }).Concat(At(s)).ToArray());
        Rows<BS_Buildable>(parts, "buildable", b => new float[] { b.buildableID }.Concat(At(b)).ToArray());
        Rows<AI_Character>(parts, "AI", a => new[] { a.characterID, a.health }.Concat(At(a)).ToArray());
        return parts;
    }

    [Fact]
    public void SaveAndLoad_RestoreEveryPartOfTheGame_ThroughTheFiles()
    {
        NewGame();
        Run("press Reload", "frames 80");
        Turn(-1);
        // A 0.03 s pause (2 frames) so the clip settles.
        Run("send FirstPersonCharacter ClickedShoot");                       // the zombie hurt, the clip 11/18
        Run("send Hotbar Clicked_Select_05", "frames 1", "send FirstPersonCharacter ClickedConsumeItem");   // achievement 7
        // Looks 39° down and builds a block, as in J21.
        Run("send Hotbar Clicked_Select_03", "axis Mouse Y -6", "frames 1", "axis Mouse Y 0", "send FirstPersonCharacter ClickedBuild");
        Inventory(true);
        // Drops the ammo from slot 6, giving a fourth item drop.
        Click("Slot6", "Fire2");
        Inventory(false);
        Walk(10, "Horizontal");
        // Moves, jumps and lands, then takes 7 damage, so position, statistics and health all
        // differ from a new game.
        Run("press Jump", "frames 60", "send PlayerController ReceiveHit 7", "frames 1");

        Dictionary<string, float[]> saved = Parts();
        Assert.Equal(new[] { 11f, 18f }, saved["bullets"].Take(2));
        // The drops are the 3 starting ones plus the ammo; there is 1 storage, 1 placed block and
        // 3 AIs.
        Assert.Equal(new float[] { 4, 1, 1, 3 }, new[] { saved["item drop"][0], saved["storage"][0], saved["buildable"][0], saved["AI"][0] });
        GameObject old = Player().gameObject;
        Run("press Open_Close_InGameMenu", "frames 1", "send InGameMenu Click_Save", "send InGameMenu_Save Save_03", "frames 1");
        // Clearing the cached slot and the current game makes the load read the file rather than
        // reuse objects in memory.
        IS_SaveLoad.savedGame_03 = null;
        IS_Game.current = null;
        Run("send InGameMenu Click_Back", "send InGameMenu Click_Load", "send InGameMenu_Load Load_03", "frames 3");

        // The load replaced the player: the old object is destroyed.
        Assert.True(old == null);
        Dictionary<string, float[]> loaded = Parts();
        // The same keys on both sides also means the same count of rows for each kind.
        Assert.Equal(saved.Keys.OrderBy(k => k), loaded.Keys.OrderBy(k => k));
        foreach (string part in saved.Keys)
        {
            Assert.True(saved[part].Length == loaded[part].Length, part);
            for (int i = 0; i < saved[part].Length; i++)
                Assert.True(Math.Abs(saved[part][i] - loaded[part][i]) < 0.1f, part + "[" + i + "]: saved " + saved[part][i] + ", loaded " + loaded[part][i]);
        }
        // The player name also comes back from the file.
        Assert.Equal("Bob", Stats().playerName);
    }
}
