/*
 * Collects the player to save: FindAll looks up the object named Hunted_System_Full and, when it
 * carries IS_PlayerAndInventory, makes that component the only entry in characters.
 */
using UnityEngine;
using System.Collections.Generic;

public class IS_PlayerFinder : MonoBehaviour {

	public List<IS_PlayerAndInventory> characters;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void FindAll(){
		GameObject Hrac_Gameplay_object = GameObject.Find ("Hunted_System_Full");
		IS_PlayerAndInventory Hrac_Gameplay_script = Hrac_Gameplay_object.GetComponent<IS_PlayerAndInventory>();

		if(Hrac_Gameplay_script==null)
		characters.Add (GameObject.Find("Hunted_System_Full").GetComponent<IS_PlayerAndInventory>());
		else{characters.Clear ();characters.Add (Hrac_Gameplay_script);}
	}
}
