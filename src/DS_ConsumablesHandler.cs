/*
 * Applies the selected consumable when the player uses it, by the ConsumeItem button or through
 * ClickedConsumeItem, only while inUsing is set and the game reports in-game state.
 * ConsumeConsumable changes DS_Player stats or the ammo reserve according to currentConsumableID
 * and plays a sound. It also raises the hand animation flag, which Update lowers on the next
 * frame, and then calls GetItem(-1) on the inventory's selected slot.
 */
using UnityEngine;

public class DS_ConsumablesHandler : MonoBehaviour
{

    public Animator HandsAnimator;
    public int currentConsumableID = -1;
    public bool inUsing;
    bool setToFalse;
    public IS_Inventory inventory;
    public DS_BulletsStorage bulletsStorage;
    AudioSource audioSource;
    public AudioClip eatingSound;
    public AudioClip bandagingSound;
    public DS_Player playerHandler;

    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Lowers the flag one Update after ConsumeConsumable raised it, so the animator gets one
        // frame to see it.
        if (setToFalse)
        {
            HandsAnimator.SetBool("ConsumeConsumable", false);
            setToFalse = false;
        }
        if (Input.GetButtonDown("ConsumeItem") && inUsing && IS_MouseLockController.isInGame)
        {
            ConsumeConsumable();
            inventory.justConsumed = true;
        }
    }
    public void ClickedConsumeItem()
    {
        if (inUsing && IS_MouseLockController.isInGame)
        {
            ConsumeConsumable();
            inventory.justConsumed = true;
        }
    }
    public void ConsumeConsumable()
    {
        HandsAnimator.SetBool("ConsumeConsumable", true);
        setToFalse = true;
        // Stats can rise above 100 here; DS_Player.FixStats caps hunger, hydration and health at
        // 100 on its next update.
        if (currentConsumableID == 0) //voda
        {
            playerHandler.hydration += 50f;
            audioSource.clip = eatingSound;
            audioSource.Play();
        }
        else if (currentConsumableID == 1) //Jablko
        {
            playerHandler.hunger += 35f;
            audioSource.clip = eatingSound;
            audioSource.Play();
        }
        else if (currentConsumableID == 2) //Naboj
        {
            // Index 0 of bulletsLeft is the reserve for bulletType 0, which DS_RangedHandler shows
            // and draws from when reloading.
            bulletsStorage.bulletsLeft[0] += 30;
            audioSource.clip = eatingSound;
            audioSource.Play();
        }
        else if (currentConsumableID == 3) //ZnicEnergy
        {
            playerHandler.hunger += 5f;
            audioSource.clip = eatingSound;
            audioSource.Play();
        }
        else if (currentConsumableID == 4) //MedKit
        {
            playerHandler.health += 40f;
            audioSource.clip = eatingSound;
            audioSource.Play();
        }
        else if (currentConsumableID == 5) //Bandage
        {
            playerHandler.health += 60f;
            audioSource.clip = bandagingSound;
            audioSource.Play();
        }
        else if (currentConsumableID == 6) //Syr
        {
            playerHandler.hunger += 5f;
            playerHandler.hydration += 10f;
            playerHandler.health += 2f;
            audioSource.clip = eatingSound;
            audioSource.Play();
        }
        else if (currentConsumableID == 7) //GreyMystery
        {
            // Random.Range with int arguments returns 0 to 99, so 51 to 99 (49 of 100 values) heal
            // 20 and the other 51 values cost 10.
            if (Random.Range(0, 100) > 50)
            {
                playerHandler.health += 20f;
            }
            else
            {
                playerHandler.health -= 10f;
            }
            playerHandler.hunger += 15f;
            playerHandler.hydration += 4f;
            audioSource.clip = eatingSound;
            audioSource.Play();
        }
        else if (currentConsumableID == 8) //Dead chicken
        {
            playerHandler.hydration += 15f;
            playerHandler.hunger += 20f;
            playerHandler.health -= 5f;
            FindObjectOfType<AchievementsInActionHandler>().StartUnlockWithAddToQueue(7);
            audioSource.clip = eatingSound;
            audioSource.Play();
        }
        // Runs for every ID, including ones no branch matches; such an item still plays the
        // animation and reaches this inventory call, with no stat change and no sound.
        inventory.storage.itemPlaces[inventory.currentSelected].GetItem(-1);
    }
}
