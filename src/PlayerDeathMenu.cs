/*
 * Death screen. At start it asks the spawner for a delayed spawn. Respawn restores normal time,
 * collapses the touch joystick, leaves total pause, cancels the pending pause invoke on the showAD
 * component, hides the menu and spawns the player. The other buttons load the main menu scene or
 * quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDeathMenu : MonoBehaviour {

	public GameObject graphics;
    GameObject joystick;
	public PlayerSpawner playerSpawner;
    public string mainMenuSceneName;

	void Start () {
        playerSpawner.SpawnWithDelay();
        joystick = GameObject.FindGameObjectWithTag("touchpad1");
		
	}
	
	void Update () {
		
	}

	public void Click_Respawn()
	{
        joystick = GameObject.FindGameObjectWithTag("touchpad1");
        Time.timeScale = 1f;
        joystick.GetComponent<RectTransform>().sizeDelta = new Vector2 (0,0);
        IS_MouseLockController.ExitTotalPause();
        GameObject.FindGameObjectWithTag("reklamy").GetComponent<showAD>().CancelInvoke("pause");
        graphics.SetActive (false);
		playerSpawner.Spawn ();
	}

    public void Click_MainMenu()
    {
        Application.LoadLevel(mainMenuSceneName);
    }

    public void Click_Quit()
    {
        Application.Quit();
    }

}
