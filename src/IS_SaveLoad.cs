/*
 * Saves and loads game state as binary files under Application.persistentDataPath, using
 * BinaryFormatter. Each numbered slot, the start-game slot and the list of games has a static
 * field and its own file. A Save method sets its field from IS_Game.current, then writes that
 * field to the file. The matching Load method reads the file back into the same field. Other code
 * reads and writes these static fields directly, so they are shared state for the whole program.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class IS_SaveLoad
{
    /// <summary>
    /// Each slot field is paired with one file name, savedGame_0N.gd. Save_Slot_0N fills the field
    /// and the file, and Load_Slot_0N reads the file back into the field.
    /// </summary>
    public static IS_Game savedGame_01;
    public static IS_Game savedGame_02;
    public static IS_Game savedGame_03;
    public static IS_Game savedGame_04;
    public static IS_Game savedGame_05;

    /// <summary>
    /// Has its own file, temp_StartGame.gd, so writing it never touches the numbered slots.
    /// </summary>
    public static IS_Game temp_StartGame;
    
    /// <summary>
    /// Save writes this whole list at once, and Load replaces it at once.
    /// </summary>
    public static List<IS_Game> savedGames = new List<IS_Game>();
    
    public static void Save_Slot_01()
    {
        // The field is set before writing, so after the call the slot field and the file both
        // reflect the game that was current at that moment.
        savedGame_01 = IS_Game.current;
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any earlier file for this slot, so saving replaces the slot.
        // BinaryFormatter needs IS_Game and everything it references to be marked serializable, or
        // Serialize throws.
        FileStream file = File.Create(Application.persistentDataPath + "/savedGame_01.gd"); //you can call it anything you want
        bf.Serialize(file, IS_SaveLoad.savedGame_01);
        file.Close();
    }
    public static void Save_Slot_02()
    {
        savedGame_02 = IS_Game.current;
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedGame_02.gd"); //you can call it anything you want
        bf.Serialize(file, IS_SaveLoad.savedGame_02);
        file.Close();
    }
    public static void Save_Slot_03()
    {
        savedGame_03 = IS_Game.current;
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedGame_03.gd"); //you can call it anything you want
        bf.Serialize(file, IS_SaveLoad.savedGame_03);
        file.Close();
    }

    public static void Save_Slot_04()
    {
        savedGame_04 = IS_Game.current;
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedGame_04.gd"); //you can call it anything you want
        bf.Serialize(file, IS_SaveLoad.savedGame_04);
        file.Close();
    }

    public static void Save_Slot_05()
    {
        savedGame_05 = IS_Game.current;
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedGame_05.gd"); //you can call it anything you want
        bf.Serialize(file, IS_SaveLoad.savedGame_05);
        file.Close();
    }

    public static void Save_Slot_StartGame()
    {
        temp_StartGame = IS_Game.current;
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/temp_StartGame.gd");
        bf.Serialize(file, IS_SaveLoad.temp_StartGame);
        file.Close();
    }

    public static void Save()
    {
        // Each call appends IS_Game.current and rewrites the whole file from the list, so saving
        // the same game twice leaves two entries. If Save runs before Load, the file is
        // overwritten with only what is in memory. Call Load first to keep the games already on
        // disk.
        savedGames.Add(IS_Game.current); //Game save and load stuff
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedGames.gd"); //you can call it anything you want
        bf.Serialize(file, IS_SaveLoad.savedGames);
        file.Close();

    }
    public static void Load_Slot_01()
    {
        // If the file is missing, nothing happens and savedGame_01 keeps its value, which is null
        // if nothing has been saved or loaded yet.
        if (File.Exists(Application.persistentDataPath + "/savedGame_01.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGame_01.gd", FileMode.Open);
            // The finally block closes the file even when Deserialize or the cast throws. The
            // exception still reaches the caller.
            try
            {
                // The cast expects the single IS_Game written by Save_Slot_01. A file holding some
                // other type throws InvalidCastException.
                IS_SaveLoad.savedGame_01 = (IS_Game)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }
    public static void Load_Slot_02()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGame_02.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGame_02.gd", FileMode.Open);
            try
            {
                IS_SaveLoad.savedGame_02 = (IS_Game)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }
    public static void Load_Slot_03()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGame_03.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGame_03.gd", FileMode.Open);
            try
            {
                IS_SaveLoad.savedGame_03 = (IS_Game)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }
    public static void Load_Slot_04()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGame_04.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGame_04.gd", FileMode.Open);
            try
            {
                IS_SaveLoad.savedGame_04 = (IS_Game)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }
    public static void Load_Slot_05()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGame_05.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGame_05.gd", FileMode.Open);
            try
            {
                IS_SaveLoad.savedGame_05 = (IS_Game)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }
    public static void Load_Slot_StartGame()
    {
        if (File.Exists(Application.persistentDataPath + "/temp_StartGame.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/temp_StartGame.gd", FileMode.Open);
            try
            {
                IS_SaveLoad.temp_StartGame = (IS_Game)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }

    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGames.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGames.gd", FileMode.Open);
            try
            {
                // Assigns a new list rather than merging, so entries added to savedGames in memory
                // and not yet written by Save are dropped. The file must hold a List<IS_Game> as
                // written by Save.
                IS_SaveLoad.savedGames = (List<IS_Game>)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
    }

}
