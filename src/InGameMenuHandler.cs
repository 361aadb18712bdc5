/*
 * Runs the pause menu: a key or UI button toggles the static inPause flag and the panels, and the
 * sub-buttons switch between the main, save, load and options panels. Entering pause closes the
 * full inventory and calls the ad component; leaving pause goes through
 * IS_MouseLockController.ExitTotalPause and hides every panel. Slider settings are read from
 * PlayerPrefs on Start and written back when leaving options.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class InGameMenuHandler : MonoBehaviour {

#region Publics.
public GameObject inGameMenu_Main;
public InGameMenuLoadHandler inGameMenu_Load;
public InGameMenuSaveHandler inGameMenu_Save;

public GameObject inGameMenu_Options;

public Slider[] slidery; // enw jezdci slider[0] = sensitivity, slider[1] = lineOfSight, slider[2] = dificulty

public static FirstPersonController playerController; // let this be public sttaic method everyone who needs can modify it
public static DS_Player lineOfSightScript = null;    // this is null. DS_Player bude jeste plnen pozdeji metodou find

/// <summary>
/// Static so other scripts can read it; StorageTypesHandler ignores its open and close input while
/// this is true.
/// </summary>
public static bool inPause;
public string mainMenuSceneName;

#endregion

#region Privates.

#endregion

#region UNITY Functions.
	void Start () {
        // Invoke calls this component's own FindObjectsOfType method by name after 0.5 seconds of
        // scaled time; until then the static references keep whatever they held before.
        Invoke ("FindObjectsOfType", 0.5f);	//kontakt kamera                                          // invoke = vyvolani=za 0.5s FindObjectOfType
        // GetFloat returns 0 for a key never saved, so on first run the sliders start at 0, or at
        // their minimum if that is higher.
        slidery[0].value = PlayerPrefs.GetFloat ("sensitivity");
        slidery[1].value = PlayerPrefs.GetFloat ("lineOfSight");
        slidery[2].value = PlayerPrefs.GetFloat ("Difficulty");                            // ENW DIFFICULTY//settingsStatistics
        // Sets time scale back to 1 and restores look sensitivity when the scene starts.
        IS_MouseLockController.ExitTotalPause ();   
        inPause = false;

        if(inGameMenu_Load != null)
        {
        inGameMenu_Load.gameObject.SetActive(false);

        }

        if(inGameMenu_Save != null)
        {
        inGameMenu_Save.gameObject.SetActive(false);

        }

        if(inGameMenu_Main != null)
        {
        inGameMenu_Main.SetActive(false);

        }
    
    }

    /// <summary>
    /// Fills the static references from the object tagged Player; the toggle button and
    /// backSettings use them.
    /// </summary>
    void FindObjectsOfType ()//hledani objektu scetlost
    {
        playerController = GameObject.FindGameObjectWithTag ("Player").GetComponent <FirstPersonController>();
        lineOfSightScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<DS_Player>(); // enw
    }
    void Update () {
        // vstup na pouzitelnou pauzu pres klavesu "P"
        if (Input.GetButtonDown("Open_Close_InGameMenu")){
            Clicked_Open_Close_InGameMenu_Button();
        }
        

    }

#endregion

#region Buttons.
    public void Clicked_Open_Close_InGameMenu_Button(){
    // pauza runs first, and SensivityEvent is then called whichever way the toggle went.
    pauza();
    playerController.SensivityEvent();
    }

    private void pauza ()//k classe pauza pouze funkce pro lockery
    {
        // Entering pause: the full inventory is closed before the menu panel is shown.
        if(!inPause){
                                    FindObjectOfType<IS_FullInventory>().GetComponent <IS_FullInventory>().Close();

                                    inPause = true;
                                    inGameMenu_Main.SetActive(true);

                            // vypovolani reklamy
                            GameObject.FindGameObjectWithTag ("reklamy").GetComponent<showAD> ().showAd ();

        }else{
                                    
                                    // Leaving pause: time scale and sensitivity are restored, then
                                    // a pending "pause" Invoke on the ad component is cancelled so
                                    // it cannot fire after the menu closes.
                                    IS_MouseLockController.ExitTotalPause ();   //add
                                    GameObject.FindGameObjectWithTag ("reklamy").GetComponent<showAD> ().CancelInvoke ("pause");
                                    inPause = false;

                                    if(inGameMenu_Load != null)
                                        {
                                            inGameMenu_Load.gameObject.SetActive(false);

                                        }

                                    if(inGameMenu_Save != null)
                                        {
                                            inGameMenu_Save.gameObject.SetActive(false);

                                        }

                                    if(inGameMenu_Main != null)
                                        {
                                            inGameMenu_Main.SetActive(false);

                                        }
                        }
        
    }

    /// <summary>
    /// Each Click_ handler hides the main panel and shows one sub-panel; save and load also refresh
    /// their five slot labels.
    /// </summary>
    public void Click_Save(){
        inGameMenu_Main.SetActive(false);
        inGameMenu_Save.gameObject.SetActive(true);
        inGameMenu_Save.PrepareSavedGames();
    }

    public void Click_Options(){
        inGameMenu_Main.SetActive(false);
        inGameMenu_Options.gameObject.SetActive(true);
    }

    public void Click_Load(){
        inGameMenu_Main.SetActive(false);
        inGameMenu_Load.gameObject.SetActive(true);
        inGameMenu_Load.PrepareLoadGames();
    }

    /// <summary>
    /// Returns from save or load to the main panel; the options panel is left through backSettings.
    /// </summary>
    public void Click_Back(){
        inGameMenu_Load.gameObject.SetActive(false);
        inGameMenu_Save.gameObject.SetActive(false);
        inGameMenu_Main.SetActive(true);
    }

    public void backSettings(){ // back button in setting clicked
        inGameMenu_Main.SetActive(true);
        inGameMenu_Options.gameObject.SetActive(false);
        // Writes the sliders under the same three keys Start reads, then calls lineOfSight on the
        // player script once they are stored.
        PlayerPrefs.SetFloat("sensitivity",slidery[0].value); // Setfloat means set up sensivity
        PlayerPrefs.SetFloat("lineOfSight",slidery[1].value); //  set up LineofSighty
        PlayerPrefs.SetFloat("Difficulty",slidery[2].value); //ENW DIFFICULTY
        lineOfSightScript.lineOfSight(); // tato funkce se při ulozeni napere nechame nastavit nove
    }

    public void Click_MainMenu(){
        Application.LoadLevel(mainMenuSceneName);
    }

    public void Click_Exit(){
        Application.Quit();
    }

#endregion

}
