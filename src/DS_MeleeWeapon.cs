using UnityEngine;

public class DS_MeleeWeapon : MonoBehaviour
{

    public float damage;
    public float hitDistance;
    public float hitDelay;
    public float timeBetweenHits;
    public int weaponType;
    public AudioClip swingSound, hitSound_Surface, hitSound_Organism;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
