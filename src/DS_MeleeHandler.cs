/*
 * Drives player melee attacks with the fist or a weapon from DS_MeleeWeaponsDatabase. ClickedHit
 * starts a swing through StartHitting, which plays the swing sound, raises the animation flag and
 * arms a delayed hit. Update counts down that delay and then calls Hit, which raycasts forward,
 * damages any DS_DamageReceiver it finds, and spawns effects and sounds. A separate Invoke
 * re-enables swinging after the weapon's timeBetweenHits, so the hit delay and the swing cooldown
 * run independently.
 */
using UnityEngine;

public class DS_MeleeHandler : MonoBehaviour
{

    AudioSource audioSource;

    float maxRaycastDistance = 100f; //Maximal raycast distance

    public Animator HandsAnimator;
    float hitTimer;
    /// <summary>
    /// -1 selects the fist entries (justFist_*); any other value must be a valid index into
    /// database.meleeWeapons.
    /// </summary>
    public int currentWeaponID = -1;
    public bool inUsing;

    public LayerMask layerMask;

    public DS_MeleeWeaponsDatabase database;

    bool canStartHit = true;
    bool needToHit;
    float timeDelay;
    bool setToFalse;

    bool nextUpdate;
    // Use this for initialization
    void Start ()
    {
        audioSource = GetComponent<AudioSource>();
        // Requires a scene object named MeleeWeaponDatabase that carries the database component.
        database = GameObject.Find("MeleeWeaponDatabase").GetComponent<DS_MeleeWeaponsDatabase>();
        needToHit = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // After ClickedHit sets nextUpdate, one whole Update is skipped, so the flag reset and the
        // delay countdown start on the following frame.
        if (!nextUpdate)
        {
            if (setToFalse)
            {
                HandsAnimator.SetBool("MeleeHit", false);
                setToFalse = false;
            }

            if (inUsing)
            {
                // A pending hit only counts down while inUsing; if the weapon is put away
                // mid-swing, the hit waits until it is active again.
                if (needToHit)
                {
                    hitTimer += Time.deltaTime;
                    if (hitTimer >= timeDelay)
                    {
                        needToHit = false;
                        hitTimer = 0f;
                        Hit();
                    }
                }
            }
        }
        else
        {
            nextUpdate = false;
        }
    }
    public void ClickedHit()
    {
        nextUpdate = true;
        if (IS_MouseLockController.isInGame)
        {
            // needToHit blocks a new swing while the previous hit is pending, and canStartHit
            // blocks it until the cooldown fires. With hitDelay 0.3 and timeBetweenHits 0.8, the
            // ray is cast about 0.3 s after the click, and the next swing is accepted 0.8 s after
            // it.
            if (!needToHit && canStartHit)
            {
                StartHitting();
                if (currentWeaponID == -1)
                {
                    // Invoke calls the method by name, so this string must match
                    // SetCanStartHitToTrue or swinging never re-enables.
                    Invoke("SetCanStartHitToTrue", database.justFist_Weapon.timeBetweenHits);
                }
                else
                {
                    Invoke("SetCanStartHitToTrue", database.meleeWeapons[currentWeaponID].weapon.timeBetweenHits);
                }
            }
        }
    }

    public void StartHitting()
    {
        if (currentWeaponID == -1)
        {
            if (database.justFist_Weapon.swingSound != null)
            {
                audioSource.clip = database.justFist_Weapon.swingSound;
                audioSource.Play();
            }
        }
        else
        {
            if (database.meleeWeapons[currentWeaponID].weapon.swingSound != null)
            {
                audioSource.clip = database.meleeWeapons[currentWeaponID].weapon.swingSound;
                audioSource.Play();
            }
        }
        HandsAnimator.SetBool("MeleeHit", true);
        // Update lowers MeleeHit on its next non-skipped run, making the animation flag a short
        // pulse.
        setToFalse = true;
        canStartHit = false;
        needToHit = true;
        hitTimer = 0f;

        // The delay is captured now, but Hit reads the current weapon again when it fires for
        // distance, damage, effects and sounds.
        if (currentWeaponID == -1)
        {
            timeDelay = database.justFist_Weapon.hitDelay;
        }
        else
        {
            timeDelay = database.meleeWeapons[currentWeaponID].weapon.hitDelay;
        }
    }

    public void SetCanStartHitToTrue()
    {
        canStartHit = true;
    }
    public void Hit()
    {
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;

        float hitDistance = 0f;
        if (currentWeaponID == -1)
        {
            hitDistance = database.justFist_Weapon.hitDistance;
        }
        else
        {
            hitDistance = database.meleeWeapons[currentWeaponID].weapon.hitDistance;
        }

        // Casts from this transform along its forward axis, limited to the weapon's hitDistance
        // and filtered by layerMask.
        if (Physics.Raycast(transform.position, forward, out hit, hitDistance, layerMask))
        {
            DS_DamageReceiver receiver = hit.transform.GetComponent<DS_DamageReceiver>();
            if (receiver != null)
            {
                // Damage goes through the virtual ChacterTakeDamage, so what it changes depends on
                // the receiver's subclass; DS_Enemy forwards it to its character.
                receiver.ChacterTakeDamage(GetWeaponHitDamage(receiver.type));

                GameObject hitEffect;
                if (currentWeaponID == -1)
                {
                    hitEffect = database.justFist_hitEffect;
                }
                else
                {
                    hitEffect = database.meleeWeapons[currentWeaponID].hitEffect;
                }

                // FromToRotation turns the effect's forward axis onto the surface normal, so the
                // effect points out of the struck surface.
                Instantiate(hitEffect, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));

                if (currentWeaponID == -1)
                {
                    if (database.justFist_Weapon.hitSound_Organism != null)
                    {
                        audioSource.clip = database.justFist_Weapon.hitSound_Organism;
                        audioSource.Play();
                    }
                }
                else
                {
                    if (database.meleeWeapons[currentWeaponID].weapon.hitSound_Organism != null)
                    {
                        audioSource.clip = database.meleeWeapons[currentWeaponID].weapon.hitSound_Organism;
                        audioSource.Play();
                    }
                }
            }
            else
            {
                GameObject hitEffect;
                if (currentWeaponID == -1)
                {
                    hitEffect = database.justFist_missEffect;
                }
                else
                {
                    hitEffect = database.meleeWeapons[currentWeaponID].missEffect;
                }

                Instantiate(hitEffect, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));

                if (currentWeaponID == -1)
                {
                    if (database.justFist_Weapon.hitSound_Surface != null)
                    {
                        audioSource.clip = database.justFist_Weapon.hitSound_Surface;
                        audioSource.Play();
                    }
                }
                else
                {
                    if (database.meleeWeapons[currentWeaponID].weapon.hitSound_Surface != null)
                    {
                        audioSource.clip = database.meleeWeapons[currentWeaponID].weapon.hitSound_Surface;
                        audioSource.Play();
                    }
                }
            }

            // Counted for every ray that hits anything on layerMask, receiver or not; a swing that
            // hits nothing is not counted.
            FindObjectOfType<GameStatistics>().hitsHitted += 1;
        }
    }

    /// <summary>
    /// Picks the fist or the indexed weapon and hands its weaponType, the receiver's type and its
    /// base damage to ModifyDamageUsingBulletType.
    /// </summary>
    public float GetWeaponHitDamage(int receiverType)
    {
        if (currentWeaponID == -1)
        {
            return ModifyDamageUsingBulletType(database.justFist_Weapon.weaponType, receiverType, database.justFist_Weapon.damage);
        }
        else
        {
            return ModifyDamageUsingBulletType(database.meleeWeapons[currentWeaponID].weapon.weaponType, receiverType, database.meleeWeapons[currentWeaponID].weapon.damage);
        }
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
