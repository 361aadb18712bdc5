/*
 * Holds the ranged weapon entries with their hit, miss and muzzle effect prefabs, and at start
 * gives each weapon the muzzle transform at the same index in the scene's muzzle position list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class weaponUnit {

    public DS_RangedWeapon weapon;
    public GameObject hitEffect;
    public GameObject missEffect;
    public GameObject muzzleEffect;
	
}

public class DS_RangedWeaponsDatabase : MonoBehaviour {


	public List<weaponUnit> rangedWeapons;

	void Start () {

        DS_MuzzlePositions muzzlePositionsHandler = FindObjectOfType<DS_MuzzlePositions>().GetComponent<DS_MuzzlePositions>();
        
        for (int x = 0; x < rangedWeapons.Count; x++)
        {
            // Pairing is by index, so the muzzle list needs at least as many entries as this list.
            rangedWeapons[x].weapon.muzzlePosition = muzzlePositionsHandler.muzzlePositions[x].transform;
        }
	}

	void Update () {
		
	}
}
