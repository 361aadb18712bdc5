using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MeleeUnit
{
    public DS_MeleeWeapon weapon;
    public GameObject hitEffect, missEffect;
}
public class DS_MeleeWeaponsDatabase : MonoBehaviour
{

    public List<MeleeUnit> meleeWeapons;
    public DS_MeleeWeapon justFist_Weapon;
    public GameObject justFist_hitEffect, justFist_missEffect;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
