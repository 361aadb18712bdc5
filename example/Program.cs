/*
 * Sets the save directory, registers every scene by name and loads StartMenu. It then runs
 * commands from the file named by the first argument, or from standard input when none is given.
 */
using System;
using System.IO;
using UnityEngine;

// The engine's part: registers the scenes the scripts load by name, loads StartMenu and runs the typed commands.
public static class Scenes
{
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("StartMenu", StartMenuScene.Build);
        EngineHost.RegisterScene("StartMenu_amazon", StartMenuScene.Build);
        foreach (string world in new[] { "Forest_NewGame", "AlwaysWinterLand_NewGame", "CartoonLowPolyForest_NewGame", "Military_NewGame" })
        {
            // Each lambda captures its own name, so each registered world builds itself.
            string name = world;
            EngineHost.RegisterScene(name, () => WorldScene.Build(name));
        }
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        string saves = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        // Without PERSISTENT_DATA_PATH, saves go to a saves folder under the working directory;
        // CreateDirectory leaves an existing folder as it is.
        if (string.IsNullOrEmpty(saves)) saves = Path.Combine(Directory.GetCurrentDirectory(), "saves");
        Directory.CreateDirectory(saves);
        EngineHost.PersistentDataPath = saves;
        Scenes.RegisterAll();
        EngineHost.LoadScene("StartMenu");
        if (args.Length > 0)
            using (StreamReader file = new StreamReader(args[0])) Commands.Run(file);
        else
            Commands.Run(Console.In);
    }
}
