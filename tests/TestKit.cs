using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine's state is static: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with a fresh engine and game at the start menu, its saves in a temporary folder,
// and the log captured; it is driven with the example's typed commands.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    readonly string saves = Path.Combine(Path.GetTempPath(), "gametest_" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        EngineHost.Reset();
        IS_Game.current = null;
        IS_SaveLoad.savedGame_01 = IS_SaveLoad.savedGame_02 = IS_SaveLoad.savedGame_03 = null;
        IS_SaveLoad.savedGame_04 = IS_SaveLoad.savedGame_05 = IS_SaveLoad.temp_StartGame = null;
        IS_SaveLoad.savedGames = new List<IS_Game>();
        IS_MouseLockController.isInGame = true;
        IS_MouseLockController.playerController = null;
        IS_MouseLockController.originalXsensitivity = IS_MouseLockController.originalYsensitivity = 2f;
        InGameMenuHandler.inPause = false;
        InGameMenuHandler.playerController = null;
        InGameMenuHandler.lineOfSightScript = null;
        Directory.CreateDirectory(saves);
        EngineHost.PersistentDataPath = saves;
        EngineHost.Log = Log.Add;
        Scenes.RegisterAll();
        EngineHost.LoadScene("StartMenu");
    }

    public void Dispose()
    {
        EngineHost.Reset();
        EngineHost.Log = Console.WriteLine;
        Directory.Delete(saves, true);
    }

    // each line as typed at the example's prompt
    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Execute(line);
    }

    // a new game in the Forest world, run until the world and the player's delayed lookups have started
    protected void NewGame(string name = "Bob")
    {
        Run("send StartMenu Click_NewGame", "type NameInput " + name, "frames 1",
            "send StartMenu Click_EnteredName", "send StartMenu StartNewGame_ForestWorld", "frames 40");
    }

    // the component on the scene object of that name (an active one first)
    protected T Get<T>(string objectName) where T : Component
    {
        GameObject[] all = EngineHost.SceneObjects.Where(o => o != null && o.name == objectName).ToArray();
        GameObject go = all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault();
        if (go == null) throw new InvalidOperationException("no object named " + objectName);
        return go.GetComponent<T>();
    }

    // what the UI shows: the lines `screen` prints
    protected string Screen()
    {
        int from = Log.Count;
        Run("screen");
        return string.Join("\n", Log.Skip(from));
    }
}
