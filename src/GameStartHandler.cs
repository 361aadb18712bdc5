using UnityEngine;

public class GameStartHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {

		IS_MouseLockController.EnterGame ();
		IS_MouseLockController.ExitTotalPause ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
