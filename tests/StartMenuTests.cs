/*
 * Drives the start menu through typed commands, then checks what the panels show and what ends up
 * in static save state, PlayerPrefs and the log. Tests that need a saved game build one with
 * SavedGame. It plays from the start menu, saves through the in-game menu and then clears the five
 * in-memory slots. After that, the load and achievements lists can only get their names and
 * unlocks from the files written to the test's saves folder.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// The start menu's jobs J1-J6, and the saved-games list J37.
public class StartMenuTests : GameTest
{
    /// <summary>
    /// Uses activeInHierarchy, so an object whose own flag is on still counts as hidden while any
    /// parent panel is off; Get prefers an active object of that name.
    /// </summary>
    bool Shown(string objectName) { return Get<Transform>(objectName).gameObject.activeInHierarchy; }

    // plays a new game as Bob, does what the lines say, saves it into the slot from the in-game menu,
    // goes back to the start menu and forgets the saves in memory, as a restart of the program does
    void SavedGame(int slot, params string[] inGame)
    {
        NewGame();
        Run(inGame);
        // The slot is sent as two digits, so slot 2 becomes Save_02; the single frames between
        // steps let each menu change before the next message arrives.
        Run("press Open_Close_InGameMenu", "frames 1", "send InGameMenu Click_Save", "send InGameMenu_Save Save_0" + slot,
            "frames 1", "send InGameMenu Click_MainMenu", "frames 1");
        // Without clearing these, the lists could show the game straight from memory and pass even
        // if nothing reached the saves folder.
        IS_SaveLoad.savedGame_01 = IS_SaveLoad.savedGame_02 = IS_SaveLoad.savedGame_03 = null;
        IS_SaveLoad.savedGame_04 = IS_SaveLoad.savedGame_05 = null;
    }

    [Fact]
    public void J1_NewGame_NeedsAName_ThenStartsTheChosenWorldWithIt()
    {
        // Confirming with no name typed must leave the name panel up and the world choice hidden.
        Run("send StartMenu Click_NewGame", "frames 1", "send StartMenu Click_EnteredName");
        Assert.True(Shown("Panel_EnterName"));
        Assert.False(Shown("Panel_ChooseWorld"));

        Run("type NameInput Bob", "frames 1", "send StartMenu Click_EnteredName");
        Assert.True(Shown("Panel_ChooseWorld"));
        Run("send StartMenu StartNewGame_ForestWorld");
        // Cleared first, so the next assertions pass only if choosing the world wrote a start game
        // that Load_Slot_StartGame reads back.
        IS_SaveLoad.temp_StartGame = null;
        IS_SaveLoad.Load_Slot_StartGame();
        Assert.Equal("Forest_NewGame", IS_SaveLoad.temp_StartGame.worldID.worldName);
        Assert.Equal("Bob", IS_SaveLoad.temp_StartGame.gameStatistics.playerName);

        // Two frames let the world scene load and start before its objects are looked up.
        Run("frames 2");
        Assert.Equal("Forest_NewGame", Application.loadedLevelName);
        Assert.True(Shown("PlayerController"));
        Assert.Equal("Bob", Get<GameStatistics>("GameStatistics").playerName);
    }

    [Fact]
    public void J2_LoadList_ShowsEachSlotsPlayerName()
    {
        SavedGame(2);
        Run("send StartMenu Click_LoadGame");
        string screen = Screen();
        Assert.Contains("LoadSlot2: Bob", screen);
        // Only slot 2 was saved, so each of the other four slots must show the empty text.
        foreach (int i in new[] { 1, 3, 4, 5 }) Assert.Contains("LoadSlot" + i + ": not saved yet", screen);
    }

    [Fact]
    public void J3_Achievements_HideTheLocksOfASavesUnlockedOnes()
    {
        // eating the dead chicken (hotbar slot 5) unlocks achievement 7
        SavedGame(3, "send Hotbar Clicked_Select_05", "frames 1", "press ConsumeItem", "frames 2");
        Run("send StartMenu Click_Achievements");
        string screen = Screen();
        Assert.Contains("AchievementsSlot3: Bob", screen);
        Assert.Contains("AchievementsSlot1: not saved yet", screen);

        Run("send AchievementsSlots Click_slot_03");
        Assert.False(Shown("Lock_7"));
        // Range(0, 10) without 7 covers the nine other locks, and each of them must still be
        // shown.
        Assert.All(Enumerable.Range(0, 10).Where(i => i != 7), i => Assert.True(Shown("Lock_" + i)));
        Run("send AchievementsList Click_Back");
        Assert.True(Shown("Panel_StartMenu"));

        Run("send StartMenu Click_Achievements", "send AchievementsSlots Click_slot_01");   // never saved: all locked
        Assert.All(Enumerable.Range(0, 10), i => Assert.True(Shown("Lock_" + i)));
    }

    [Fact]
    public void J4_Settings_GoToPlayerPrefs_AndTakeEffectInGame()
    {
        Run("frames 1", "send StartMenu toSettings", "send Sensitivity set_value 4", "send LineOfSight set_value 0",
            "send Difficulty set_value 2", "send StartMenu backSettings");
        // Leaving the settings panel must leave these three keys holding the slider values, read
        // back as floats.
        Assert.Equal(new[] { 4f, 0f, 2f }, new[] { "sensitivity", "lineOfSight", "Difficulty" }.Select(k => PlayerPrefs.GetFloat(k)));

        NewGame();
        Camera camera = Get<Camera>("FirstPersonCharacter");
        MouseLook look = Get<FirstPersonController>("PlayerController").m_MouseLook;
        // In this test a line of sight of 0 gives a far clip of 50 and 2 gives 150 below; a
        // sensitivity of 4 gives 10 and 3 gives 8.
        Assert.Equal(50f, camera.farClipPlane);
        Assert.Equal(10f, look.XSensitivity);
        Run("press OpenInventory", "frames 1", "press OpenInventory", "frames 1");
        // Opening and closing the inventory must keep the sensitivity setting, not restore another
        // value.
        Assert.Equal(10f, look.XSensitivity);

        Run("press Open_Close_InGameMenu", "frames 30", "send InGameMenu Click_Options",
            "send Sensitivity set_value 3", "send LineOfSight set_value 2", "send InGameMenu backSettings");
        Assert.Equal(150f, camera.farClipPlane);
        Assert.Equal(3f, PlayerPrefs.GetFloat("sensitivity"));
        Run("press Open_Close_InGameMenu", "frames 1");
        // The new sensitivity reaches the mouse look only once the menu closes, and both axes take
        // the same value.
        Assert.Equal(8f, look.XSensitivity);
        Assert.Equal(8f, look.YSensitivity);

        Run("press Open_Close_InGameMenu", "frames 1", "send InGameMenu Click_MainMenu", "frames 2");
        // Back at the start menu, the slider shows the preference saved in game.
        Assert.Equal(3f, Get<UnityEngine.UI.Slider>("Sensitivity").value);
    }

    [Fact]
    public void J5_StoreLinks_OpenTheStoreOfTheMenusBuild()
    {
        string[] links = { "rate", "moreGames", "TaptoFPS", "TaptoCraft" };
        // Clears the log, clicks the four links in order and returns the log, so each call yields
        // only the lines those clicks produced.
        string[] Open()
        {
            Log.Clear();
            foreach (string link in links) Run("send StartMenu " + link);
            return Log.ToArray();
        }

        string[] play = Open();
        Assert.Equal(4, play.Length);
        Assert.All(play, l => Assert.StartsWith("OpenURL: market://", l));
        // Every link must lead to a different address.
        Assert.Equal(4, play.Distinct().Count());

        EngineHost.LoadScene("StartMenu_amazon");
        string[] amazon = Open();
        Assert.Equal(4, amazon.Length);
        Assert.All(amazon.Take(3), l => Assert.StartsWith("OpenURL: http://www.amazon.com/", l));
        Assert.Equal(3, amazon.Take(3).Distinct().Count());
        // The fourth link opens the same address in both scenes; only the first three change with
        // the build.
        Assert.Equal(play[3], amazon[3]);
    }

    [Fact]
    public void J6_Quit_EndsTheProgramFromEachMenu()
    {
        Run("send StartMenu Click_Quit");
        Assert.True(EngineHost.QuitRequested);

        // The flag is reset between menus so each assertion shows that menu's own click.
        EngineHost.QuitRequested = false;
        NewGame();
        Assert.False(EngineHost.QuitRequested);
        Run("send InGameMenu Click_Exit");
        Assert.True(EngineHost.QuitRequested);

        EngineHost.QuitRequested = false;
        Run("send Canvas_PlayerDeath Click_Quit");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void J37_SavedGamesList_AppendsTheCurrentGameAndReadsItBack()
    {
        foreach (string name in new[] { "Ann", "Bob" })
        {
            // Each pass makes a fresh current game, so the second Save adds a second entry instead
            // of changing the first.
            IS_Game.current = new IS_Game();
            IS_Game.current.gameStatistics.playerName = name;
            IS_SaveLoad.Save();
        }
        // With the list cleared, the order Ann then Bob has to come from what Load reads.
        IS_SaveLoad.savedGames = null;
        IS_SaveLoad.Load();
        Assert.Equal(new[] { "Ann", "Bob" }, IS_SaveLoad.savedGames.Select(g => g.gameStatistics.playerName));
    }
}
