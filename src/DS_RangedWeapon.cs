using UnityEngine;

public class DS_RangedWeapon : MonoBehaviour
{

    public int animID; //Shoot or shoot_02

    public float timeBetweenShots;
    public float damage;
    public float shootDistance;
    //0 - pistol
    //1 - rifles
    //2 - shotguns
    public int bulletType;
    public int bulletsConsume; //For shotguns
    
    public int clipSize;
    public float reloadTime;

    public Transform muzzlePosition;
    public AudioClip shootSound;
    public AudioClip emptyShootSound;
    
    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }
}
