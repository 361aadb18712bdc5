using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class IS_MouseLockController : MonoBehaviour
{
    public static FirstPersonController playerController; // let this be public sttaic method everyone who needs can modify it

    public static bool isInGame = true;
    static float originalTimeScale; //enw added
    public static float originalXsensitivity = 2f;
    public static float originalYsensitivity = 2f;


    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag ("Player").GetComponent<FirstPersonController>();
        originalTimeScale = 1f; //enw added 
        originalXsensitivity = playerController.m_MouseLook.XSensitivity;
        originalYsensitivity = playerController.m_MouseLook.YSensitivity;

        Invoke ("showAdd", 0.5f);
    }

    void Update(){
    }

    public static void EnterGame()//function for open inventory for enter game on call on inventory
    {
        if(playerController != null)
        {
            playerController.m_MouseLook.XSensitivity = originalXsensitivity;
            playerController.m_MouseLook.YSensitivity = originalYsensitivity;
            playerController.SensivityEvent();
            
        }

        isInGame = true;

    }
    public static void EnterInventory() //function for open inventory for enter inventory
    {
        if(playerController != null)
        {

            playerController.m_MouseLook.XSensitivity = 0f;
            playerController.m_MouseLook.YSensitivity = 0f;
            

        }

        isInGame = false;

    }
    public static void EnterTotalPause () // add for stop machine-gun
    {
        EnterInventory ();
        originalTimeScale = Time.timeScale;
        Time.timeScale = 0f;
    }

    public static void ExitTotalPause ()// add for stop machine-gun
    {
        EnterGame ();
        Time.timeScale = 1f;
    }

    void showAdd ()
    {
                                    //kontakt na AD script
                                    GameObject.FindGameObjectWithTag ("reklamy").GetComponent<showAD> ().showAdNotPause ();
    }

    public static void PlayerDeath ()
    {
            GameObject.FindGameObjectWithTag ("reklamy").GetComponent<showAD> ().showAd ();    // at prehraje a ukaze reklamu

            GameObject.FindGameObjectWithTag ("touchpad1").GetComponent<RectTransform> ().sizeDelta = new Vector2 (-600f, 0);

            GameObject.Find ("Canvas_PlayerDeath").GetComponent<PlayerDeathMenu>().graphics.SetActive (true);

            GameObject.Find("FullInventory").GetComponent <IS_FullInventory>().Close();
    }

}
