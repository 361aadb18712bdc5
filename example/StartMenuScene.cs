/*
 * Builds the start menu under one RectTransform root that holds StartMenuHandler and IS_MainMenu,
 * and wires the handler's fields to the panels made here. Every panel is made with Panel, and only
 * Panel_StartMenu starts active. AchievementsShowHandler on the saved-games panel is linked to
 * AchievementsShowHelper on the list panel, and both point at the one AchievementsHandler created
 * for the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

// The start menu scene (StartMenu and StartMenu_amazon): the menu's panels, texts, sliders,
// the IS_MainMenu that starts and loads games, and the achievements viewer.
public static class StartMenuScene
{
    public static void Build()
    {
        GameObject root = Ui("StartMenu", null);
        StartMenuHandler menu = root.AddComponent<StartMenuHandler>();
        // the Amazon store's build (STORE=amazon) ticks it in StartMenu, whose Start then loads StartMenu_amazon
        menu.Amazon = Application.loadedLevelName == "StartMenu" && Environment.GetEnvironmentVariable("STORE") == "amazon";
        IS_MainMenu mainMenu = root.AddComponent<IS_MainMenu>();
        menu.mainMenuForLoading = mainMenu;

        menu.startMenu = Panel("Panel_StartMenu", root, "New game, Load game, Achievements, Settings, Quit", true);
        menu.newGameEnterName = Panel("Panel_EnterName", root, "Enter your name", false);
        menu.text_newGameEnterName = Text("NameInput", menu.newGameEnterName);
        menu.newGameChooseWorld = Panel("Panel_ChooseWorld", root, "Choose a world: Forest, AlwaysWinterLand, CartoonLowPolyForest, Military", false);
        menu.loadGame = Panel("Panel_LoadGame", root, "Load game", false);
        // Slots returns five texts named LoadSlot1 to LoadSlot5, and load[0] becomes slot 01.
        Text[] load = Slots("LoadSlot", menu.loadGame);
        menu.text_loadSlot_01 = load[0]; menu.text_loadSlot_02 = load[1]; menu.text_loadSlot_03 = load[2];
        menu.text_loadSlot_04 = load[3]; menu.text_loadSlot_05 = load[4];
        menu.loading = Panel("Panel_Loading", root, "Loading...", false);
        menu.settings = Panel("Panel_Settings", root, "Settings: Sensitivity, LineOfSight, Difficulty", false);
        // Maxima of 4, 4 and 2 give five, five and three whole steps, and every slider starts at
        // 0.
        menu.slidery = new[] { Setting("Sensitivity", menu.settings, 4f), Setting("LineOfSight", menu.settings, 4f),
                               Setting("Difficulty", menu.settings, 2f) };

        // achievements: the saved-games list (AchievementsSlots), then one save's achievements (AchievementsList)
        menu.achievements = Panel("AchievementsSlots", root, "Achievements of which saved game?", false);
        AchievementsShowHandler show = menu.achievements.AddComponent<AchievementsShowHandler>();
        menu.achievementsShowHandler = show;
        show.mainMenu = mainMenu;
        Text[] ach = Slots("AchievementsSlot", menu.achievements);
        show.text_loadSlot_01 = ach[0]; show.text_loadSlot_02 = ach[1]; show.text_loadSlot_03 = ach[2];
        show.text_loadSlot_04 = ach[3]; show.text_loadSlot_05 = ach[4];

        GameObject list = Panel("AchievementsList", root, "Achievements", false);
        show.achievementsMenu = list;
        AchievementsShowHelper helper = list.AddComponent<AchievementsShowHelper>();
        show.achievementsShowHelper = helper;
        helper.startMenu = menu.startMenu;
        // One AchievementsHandler serves both the helper and the show handler, so both read the
        // same list.
        helper.handler = show.handler = Achievements(list);
        helper.locked_GameObjects = new List<GameObject>();
        // One lock text is made per achievement, Lock_0 to Lock_9 with AchievementCount at 10, so
        // locked_GameObjects[i] pairs with achievements[i].
        for (int i = 0; i < helper.handler.achievements.Count; i++)
            helper.locked_GameObjects.Add(Text("Lock_" + i, list, "achievement " + i + " locked").gameObject);
    }

    static GameObject Panel(string name, GameObject parent, string title, bool active)
    {
        GameObject panel = Ui(name, parent);
        Image(name + "_Background", panel);
        Text(name + "_Title", panel, title);
        // Deactivation comes after the background and title are added, so an inactive panel still
        // holds both.
        panel.SetActive(active);
        return panel;
    }

    static Text[] Slots(string name, GameObject parent)
    {
        Text[] slots = new Text[5];
        for (int i = 0; i < 5; i++) slots[i] = Text(name + (i + 1), parent);
        return slots;
    }

    // a slider of whole steps 0..max (StartMenuHandler.Start sets its value from PlayerPrefs)
    static Slider Setting(string name, GameObject parent, float max)
    {
        Slider s = Slider(name, parent, 0f);
        s.maxValue = max;
        return s;
    }
}
