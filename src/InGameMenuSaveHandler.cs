/*
 * Drives the in-game save panel's five slots. PrepareSavedGames reads all five slots through
 * IS_SaveLoad and labels each with its player name or "not saved yet". A slot button only sets a
 * public flag, and the next Update clears it and calls mainMenu.SaveGame with that slot's number.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenuSaveHandler : MonoBehaviour {

#region Publics.
public IS_MainMenu mainMenu;

/// <summary>
/// Public, so setting one in the Inspector triggers a save on the next Update, just like a button
/// press.
/// </summary>
public bool save_01;
public bool save_02;
public bool save_03;
public bool save_04;
public bool save_05;

#endregion
#region Privates.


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
        // Handled in slot order; each flag is reset right after its save call.
        if(save_01){
            Save_01_now();
            save_01 = false;
        }
        if(save_02){
            Save_02_now();
            save_02 = false;
        }
        if(save_03){
            Save_03_now();
            save_03 = false;
        }
        if(save_04){
            Save_04_now();
            save_04 = false;
        }
        if(save_05){
            Save_05_now();
            save_05 = false;
        }

    }

    /// <summary>
    /// Unlike the load buttons, there is no slot check and no unpause, so any slot, labelled or
    /// not, reaches SaveGame.
    /// </summary>
    public void Save_01(){
            save_01 = true;

    }

    /// <summary>
    /// Called from Update one frame after the button; the argument picks slot 1 to 5.
    /// </summary>
    public void Save_01_now(){
                                mainMenu.SaveGame(1);
    }
    public void Save_02(){
            save_02 = true;
    }

    public void Save_02_now(){
                                mainMenu.SaveGame(2);
    }
    public void Save_03(){
            save_03 = true;

    }

    public void Save_03_now(){
                                mainMenu.SaveGame(3);
    }
    public void Save_04(){
            save_04 = true;
    }

    public void Save_04_now(){
                                mainMenu.SaveGame(4);
    }
    public void Save_05(){
            save_05 = true;

    }

    public void Save_05_now(){
                                mainMenu.SaveGame(5);
    }

    public void PrepareSavedGames(){
        // Nothing is read or relabelled when mainMenu is unassigned.
        if(mainMenu != null){

        // This class sets the labels only here, so they are not redrawn after a save until the
        // panel is prepared again.
        IS_SaveLoad.Load_Slot_01();
        IS_SaveLoad.Load_Slot_02();
        IS_SaveLoad.Load_Slot_03();
        IS_SaveLoad.Load_Slot_04();
        IS_SaveLoad.Load_Slot_05();

        if(IS_SaveLoad.savedGame_01 != null && IS_SaveLoad.savedGame_01.gameStatistics.playerName != null){
            text_loadSlot_01.text = IS_SaveLoad.savedGame_01.gameStatistics.playerName;
        } else {
            // Used when the slot is null or has no player name.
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
