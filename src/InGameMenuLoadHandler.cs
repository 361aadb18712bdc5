/*
 * Drives the in-game load panel's five slots. PrepareLoadGames reads all five slots through
 * IS_SaveLoad and labels each with the saved player name or "not saved yet". A slot button arms a
 * private flag only when that slot has a save with a player name, after unpausing through
 * ExitTotalPause. The next Update sees the flag, clears it and calls mainMenu.LoadGame with the
 * slot number 1 to 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenuLoadHandler : MonoBehaviour {

#region Publics.
public IS_MainMenu mainMenu;



#endregion
#region Privates.

 /// <summary>
 /// One-shot requests, set by Load_01 to Load_05 and consumed by Update.
 /// </summary>
 bool load_01;
 bool load_02;
 bool load_03;
 bool load_04;
 bool load_05;



#endregion
#region TextsUI_changeable.
public Text text_loadSlot_01;
public Text text_loadSlot_02;
public Text text_loadSlot_03;
public Text text_loadSlot_04;
public Text text_loadSlot_05;
#endregion
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        // Flags are checked in slot order, so several armed in one frame all run in the same
        // Update; Update runs only while this panel's GameObject is active.
        if(load_01){
            Load_01_now();
            load_01 = false;
        }
        if(load_02){
            Load_02_now();
            load_02 = false;
        }
        if(load_03){
            Load_03_now();
            load_03 = false;
        }
        if(load_04){
            Load_04_now();
            load_04 = false;
        }
        if(load_05){
            Load_05_now();
            load_05 = false;
        }

    }

    /// <summary>
    /// This is the same test PrepareLoadGames uses for the label, so a slot labelled "not saved
    /// yet" does nothing when clicked.
    /// </summary>
    public void Load_01(){
        if(IS_SaveLoad.savedGame_01 != null && IS_SaveLoad.savedGame_01.gameStatistics.playerName != null){


            // Time scale and sensitivity are restored here, one frame before the load runs.
            IS_MouseLockController.ExitTotalPause ();     //tato funkce pauzy slouzi pro  denstvi zastaveni casu ve hre pri otevreni menu
            load_01 = true;
        }
    }

    /// <summary>
    /// Called from Update, not from the button; the number selects which save mainMenu loads.
    /// </summary>
    public void Load_01_now(){
            mainMenu.LoadGame(1);

    }
    public void Load_02(){
        if(IS_SaveLoad.savedGame_02 != null && IS_SaveLoad.savedGame_02.gameStatistics.playerName != null){
            
            IS_MouseLockController.ExitTotalPause ();     //tato funkce pauzy slouzi pro  denstvi zastaveni casu ve hre pri otevreni menu
            load_02 = true;
        }
    }

    public void Load_02_now(){
        mainMenu.LoadGame(2);

    }
    public void Load_03(){
        if(IS_SaveLoad.savedGame_03 != null && IS_SaveLoad.savedGame_03.gameStatistics.playerName != null){
            
            IS_MouseLockController.ExitTotalPause ();     //tato funkce pauzy slouzi pro  denstvi zastaveni casu ve hre pri otevreni menu
            load_03 = true;
        }
    }

    public void Load_03_now(){
        mainMenu.LoadGame(3);

    }
    public void Load_04(){
        if(IS_SaveLoad.savedGame_04 != null && IS_SaveLoad.savedGame_04.gameStatistics.playerName != null){
            
            IS_MouseLockController.ExitTotalPause ();     //tato funkce pauzy slouzi pro  denstvi zastaveni casu ve hre pri otevreni menu
            load_04 = true;
        }
    }

    public void Load_04_now(){
        mainMenu.LoadGame(4);

    }
    public void Load_05(){
        if(IS_SaveLoad.savedGame_05 != null && IS_SaveLoad.savedGame_05.gameStatistics.playerName != null){
            
            IS_MouseLockController.ExitTotalPause ();     //tato funkce pauzy slouzi pro  denstvi zastaveni casu ve hre pri otevreni menu
            load_05 = true;
        }
    }

    public void Load_05_now(){
        mainMenu.LoadGame(5);

    }

    public void PrepareLoadGames(){
        // With no mainMenu assigned, nothing is read and the labels keep their previous text.
        if(mainMenu != null){

        // Refreshes the static savedGame_01 to savedGame_05 values before they are read below.
        IS_SaveLoad.Load_Slot_01();
        IS_SaveLoad.Load_Slot_02();
        IS_SaveLoad.Load_Slot_03();
        IS_SaveLoad.Load_Slot_04();
        IS_SaveLoad.Load_Slot_05();

        if(IS_SaveLoad.savedGame_01 != null && IS_SaveLoad.savedGame_01.gameStatistics.playerName != null){
            text_loadSlot_01.text = IS_SaveLoad.savedGame_01.gameStatistics.playerName;
        } else {
            // Shown when the slot is null or its stored player name is null.
            text_loadSlot_01.text = "not saved yet";
        }
        if(IS_SaveLoad.savedGame_02 != null && IS_SaveLoad.savedGame_02.gameStatistics.playerName != null){
            text_loadSlot_02.text = IS_SaveLoad.savedGame_02.gameStatistics.playerName;
        } else {
            text_loadSlot_02.text = "not saved yet";
        }
        if(IS_SaveLoad.savedGame_03 != null && IS_SaveLoad.savedGame_03.gameStatistics.playerName != null){
            text_loadSlot_03.text = IS_SaveLoad.savedGame_03.gameStatistics.playerName;
        } else {
            text_loadSlot_03.text = "not saved yet";
        }

        if(IS_SaveLoad.savedGame_04 != null && IS_SaveLoad.savedGame_04.gameStatistics.playerName != null){
            text_loadSlot_04.text = IS_SaveLoad.savedGame_04.gameStatistics.playerName;
        } else {
            text_loadSlot_04.text = "not saved yet";
        }

        if(IS_SaveLoad.savedGame_05 != null && IS_SaveLoad.savedGame_05.gameStatistics.playerName != null){
            text_loadSlot_05.text = IS_SaveLoad.savedGame_05.gameStatistics.playerName;
        } else {
            text_loadSlot_05.text = "not saved yet";
        }

        }
    }
}
