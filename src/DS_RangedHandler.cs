/*
 * Handles the player's ranged weapons from DS_RangedWeaponsDatabase. Loaded ammo is kept per
 * weapon ID in loadedClips, and spare ammo per bulletType in DS_BulletsStorage. While inUsing,
 * Update shows the ammo UI, lowers the shot animation flag, advances the fire-rate timer and
 * handles the Reload button. ClickedShoot fires through Shoot when the timer allows and no reload
 * is pending. Reload runs at once or after reloadTime via Invoke, and Shoot raycasts forward,
 * applying damage reduced by hit distance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DS_RangedHandler : MonoBehaviour
{
    AudioSource audioSource;

    float maxRaycastDistance = 100f; //Maximal raycast distance

    public DS_BulletsStorage bulletsStorage;
    public Animator HandsAnimator;
    public int currentWeaponID = -1;
    public bool inUsing;

    public LayerMask layerMask;

    public DS_RangedWeaponsDatabase database;

    float minimalDistanceDamageModifier = 0.5f; //The closer receiver is to the player, the more damage it will receive.

    public Text bulletsLeftText;
    public List<GameObject> bulletsGraphics;

    public GameObject bulletMark;

    bool setToFalse;

    public float currentTimeBetweenShots = 1f; //Set automatically from weapon script.
    float timer;

    /// <summary>
    /// Indexed by weapon ID, parallel to database.rangedWeapons; Start adds one 0 entry per weapon,
    /// so every weapon starts unloaded.
    /// </summary>
    public List<int> loadedClips;

    public string animName = "Shoot";

    bool isReloading;

    // Use this for initialization
    void Start ()
    {
        audioSource = GetComponent<AudioSource>();

        database = GameObject.Find("RangedWeaponsDatabase").GetComponent<DS_RangedWeaponsDatabase>();
        for (int i = 0; i < database.rangedWeapons.Count; i++)
        {
            loadedClips.Add(0); //Set all weapons to 0 ammo (empty clips).
        }
    }
    
	// Update is called once per frame
	void Update ()
    {
		// Everything in this branch indexes by currentWeaponID, so it must be a valid weapon index
		// whenever inUsing is set.
		if (inUsing)
        {
            for (int i = 0; i < bulletsGraphics.Count; i++)
            {
                bulletsGraphics[i].SetActive(true);
            }

            if (setToFalse)
            {
                HandsAnimator.SetBool(animName, false);
                setToFalse = false;
            }
            timer += Time.deltaTime;

            if (inUsing)
            {
                if (bulletsLeftText.gameObject.activeSelf == false)
                {
                    bulletsLeftText.gameObject.SetActive(true);
                }
                // Shows loaded/spare, e.g. "12/48" for 12 rounds in the clip and 48 spare of that
                // weapon's bulletType.
                bulletsLeftText.text = loadedClips[currentWeaponID] + "/" + bulletsStorage.bulletsLeft[database.rangedWeapons[currentWeaponID].weapon.bulletType];
            }
            
            if (Input.GetButtonDown("Reload"))
            {
                if (database.rangedWeapons[currentWeaponID].weapon.reloadTime > 0f)
                {
                    // The animation plays only with spare ammo and room in the clip, but Reload is
                    // scheduled either way; otherwise it leaves the clip and the reserve as they
                    // were.
                    if (bulletsStorage.bulletsLeft[database.rangedWeapons[currentWeaponID].weapon.bulletType] > 0 && database.rangedWeapons[currentWeaponID].weapon.clipSize > loadedClips[currentWeaponID])
                    {
                        HandsAnimator.SetBool("Reload", true);
                        Invoke("SetToFalseReload", 0.1f);
                    }
                    // isReloading stops repeated presses from queuing more Reload calls and blocks
                    // ClickedShoot until Reload clears it.
                    if (!isReloading)
                    {
                        Invoke("Reload", database.rangedWeapons[currentWeaponID].weapon.reloadTime);
                    }
                    isReloading = true;
                }
                else
                {
                    Reload();
                }
            }
        }
        else
        {
            // When not in use, the ammo graphics and text are hidden every frame.
            for (int i = 0; i < bulletsGraphics.Count; i++)
            {
                bulletsGraphics[i].SetActive(false);
            }
            if (bulletsLeftText.gameObject.activeSelf == true)
            {
                bulletsLeftText.gameObject.SetActive(false);
            }
        }
    }

    public void ClickedShoot()
    {
        if (inUsing)
        {
            if (IS_MouseLockController.isInGame)
            {
                // A shot needs timer at or above timeBetweenShots; the timer resets even when
                // Shoot finds the clip empty, so dry clicks are rate-limited too.
                if (timer >= currentTimeBetweenShots && !isReloading)
                {
                    Shoot();
                    timer = 0f;
                }
            }
        }
    }
    /// <summary>
    /// Same reload path as the Reload button handling in Update, for UI-driven input.
    /// </summary>
    public void ClickedReload()
    {
        if (inUsing)
        {
            if (database.rangedWeapons[currentWeaponID].weapon.reloadTime > 0f)
            {
                if (bulletsStorage.bulletsLeft[database.rangedWeapons[currentWeaponID].weapon.bulletType] > 0 && database.rangedWeapons[currentWeaponID].weapon.clipSize > loadedClips[currentWeaponID])
                {
                    HandsAnimator.SetBool("Reload", true);
                    Invoke("SetToFalseReload", 0.1f);
                }
                if (!isReloading)
                {
                    Invoke("Reload", database.rangedWeapons[currentWeaponID].weapon.reloadTime);
                }
                isReloading = true;
            }
            else
            {
                Reload();
            }
        }
    }

    public void SetToFalseReload()
    {
        HandsAnimator.SetBool("Reload", false);
    }

    /// <summary>
    /// Reads currentWeaponID when it runs, not when it was scheduled, so a weapon switch during
    /// reloadTime reloads the newly selected weapon.
    /// </summary>
    public void Reload()
    {        
	    isReloading = false;
        int emptySlotsInClip = database.rangedWeapons[currentWeaponID].weapon.clipSize - loadedClips[currentWeaponID];
        int difference = bulletsStorage.bulletsLeft[database.rangedWeapons[currentWeaponID].weapon.bulletType] - emptySlotsInClip;
        int newClipBullets = 0;
        // Enough spare: fill the clip and take the empty slots from the reserve. clipSize 30, 12
        // loaded and 50 spare give 18 empty and difference 32, leaving a clip of 30 and 32 spare.
        if (difference >= 0)
        {
            newClipBullets = database.rangedWeapons[currentWeaponID].weapon.clipSize;
            bulletsStorage.bulletsLeft[database.rangedWeapons[currentWeaponID].weapon.bulletType] -= emptySlotsInClip;
        }
        else
        {
            // Short on spare: difference is negative, so clipSize + difference equals loaded plus
            // all spare. With 10 spare, difference is 10 - 18 = -8, the clip becomes 22 and the
            // reserve 0.
            newClipBullets = database.rangedWeapons[currentWeaponID].weapon.clipSize + difference;
            bulletsStorage.bulletsLeft[database.rangedWeapons[currentWeaponID].weapon.bulletType] = 0;
        }

        loadedClips[currentWeaponID] = newClipBullets;
    }

    public void WeaponChanged()
    {
        currentTimeBetweenShots = database.rangedWeapons[currentWeaponID].weapon.timeBetweenShots;
        // Starting the timer at the full interval lets the first shot after a switch fire at once.
        timer = currentTimeBetweenShots;
        // Any animID other than 0 or 1 keeps the previous animName.
        if (database.rangedWeapons[currentWeaponID].weapon.animID == 0)
        {
            animName = "Shoot";
        }
        else if (database.rangedWeapons[currentWeaponID].weapon.animID == 1)
        {
            animName = "Shoot_02";
        }
    }
    public void Shoot()
    {
        // Each shot removes bulletsConsume rounds; with fewer loaded, only the empty sound plays
        // and nothing is consumed.
        if (loadedClips[currentWeaponID] >= database.rangedWeapons[currentWeaponID].weapon.bulletsConsume)
        {
            if (database.rangedWeapons[currentWeaponID].weapon.shootSound != null)
            {
                audioSource.clip = database.rangedWeapons[currentWeaponID].weapon.shootSound;
                audioSource.Play();
            }

            GameObject newObj = Instantiate(database.rangedWeapons[currentWeaponID].muzzleEffect, database.rangedWeapons[currentWeaponID].weapon.muzzlePosition.position, database.rangedWeapons[currentWeaponID].weapon.muzzlePosition.rotation);
            // Parenting to the hands keeps the muzzle effect moving with the weapon after it
            // spawns.
            newObj.transform.parent = HandsAnimator.transform;
            HandsAnimator.SetBool(animName, true);
            setToFalse = true;

            loadedClips[currentWeaponID] -= database.rangedWeapons[currentWeaponID].weapon.bulletsConsume;

            Vector3 forward = transform.TransformDirection(Vector3.forward);
            RaycastHit hit;

            // One ray per shot whatever bulletsConsume is, limited to shootDistance and filtered
            // by layerMask; hit.distance feeds the falloff in GetWeaponHitDamage.
            if (Physics.Raycast(transform.position, forward, out hit, database.rangedWeapons[currentWeaponID].weapon.shootDistance, layerMask))
            {
                DS_DamageReceiver receiver = hit.transform.GetComponent<DS_DamageReceiver>();
                if (receiver != null)
                {
                    receiver.ChacterTakeDamage(GetWeaponHitDamage(hit.distance, receiver.type));

                    Instantiate(database.rangedWeapons[currentWeaponID].hitEffect, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
                }
                else
                {
                    Instantiate(database.rangedWeapons[currentWeaponID].missEffect, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
                    // The mark's up axis is turned onto the surface normal so it lies flat on the
                    // surface; it is removed after 5 seconds.
                    GameObject mark = Instantiate(bulletMark, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                    Destroy(mark, 5f);
                }
            }

            // Counts every fired shot, hit or not, but not empty clicks.
            FindObjectOfType<GameStatistics>().shotsShooted += 1;
        }
        else
        {
            if (database.rangedWeapons[currentWeaponID].weapon.emptyShootSound != null)
            {
                audioSource.clip = database.rangedWeapons[currentWeaponID].weapon.emptyShootSound;
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// Linear falloff: the modified damage minus distance/shootDistance × 0.5 × base damage. With
    /// damage 40 and shootDistance 100, a hit at 50 gives 40 - 0.5 × 0.5 × 40 = 30, and a hit at
    /// full range gives 20.
    /// </summary>
    public float GetWeaponHitDamage(float distance, int hitType)
    {
        float minimalDamage = ModifyDamageUsingBulletType(database.rangedWeapons[currentWeaponID].weapon.bulletType, hitType, database.rangedWeapons[currentWeaponID].weapon.damage);
        return minimalDamage - ((distance / database.rangedWeapons[currentWeaponID].weapon.shootDistance) * minimalDistanceDamageModifier * database.rangedWeapons[currentWeaponID].weapon.damage);
    }

    public float ModifyDamageUsingBulletType(int weaponType, int receiverType, float damage)
    {
        //0 - pistol
        //1 - rifles
        //2 - shotguns
        if (weaponType == 0 && receiverType == 0)
        {

        }
        else if ((weaponType == 1 && receiverType == 1) || (weaponType == 1 && receiverType == 2))
        {

        }

        return damage;
    }
}
