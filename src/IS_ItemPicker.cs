/*
 * Lets the player pick up dropped items. Trigger contacts with ItemDrop-tagged colliders maintain
 * itemsInReach, and a forward raycast decides which drop is being looked at. Each frame it shows a
 * prompt and the pick button while the ray hits a drop. On the PickItem button, or while seber is
 * set, it casts again and moves the hit drop into the storage; the drop is destroyed only when the
 * storage accepts it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class IS_ItemPicker : MonoBehaviour {

    public AudioClip pickupSound;
    public LayerMask layerMask;
    public IS_ItemsStorage storage;
    public List<IS_ItemDrop> itemsInReach;
	public Text pickItemText;
	GameObject tlacitko;

    AudioSource audioSource;
	bool seber;

	void Start () {
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = pickupSound;
		tlacitko = GameObject.FindGameObjectWithTag ("pickTlacitko");
	}

	/// <summary>
	/// Each call restarts the one-second window, so repeated calls keep pick attempts running every
	/// frame until a second after the last call.
	/// </summary>
	public void setToTrue()
	{
		seber = true;
		CancelInvoke ("setToFalse");
		Invoke ("setToFalse", 1);
	}
	void setToFalse()
	{
		seber = false;
	}

	void Update () {
        if (itemsInReach.Count > 0)
        {
            if (Input.GetButtonDown("PickItem") || seber)
            {
                RaycastToItems();
            }
        }

		// The pick button is hidden only when nothing is in reach; the loop below shows it again
		// when the ray hits a drop.
		if (itemsInReach.Count == 0) 
		{
			tlacitko.SetActive (false);
		}

		pickItemText.gameObject.SetActive (false);
		// The ray is the same on every pass, so the loop acts as one check that runs only when
		// something is in reach. The prompt uses a 15-unit ray while picking uses 20.
		for (int x = 0; x < itemsInReach.Count; x++) {
			Vector3 fwd = transform.TransformDirection(Vector3.forward);
			RaycastHit hit;
			if (Physics.Raycast(transform.position, fwd, out hit, 15, layerMask))
			{
				IS_ItemDrop itemDrop = hit.transform.GetComponent<IS_ItemDrop>();
				if (itemDrop != null)
				{
					pickItemText.gameObject.SetActive (true);
					pickItemText.text = "Press Pick to pickup " + storage.database.items [itemDrop.itemID].title;
					tlacitko.SetActive (true);
					break;
				}
			}
		}
    }

    public void RaycastToItems()
    {
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, fwd, out hit, 20, layerMask))
        {
            IS_ItemDrop itemDrop = hit.transform.GetComponent<IS_ItemDrop>();
            if (itemDrop != null)
            {
                for (int x = 0; x < itemsInReach.Count; x++)
                {
                    // Entries whose drop was destroyed elsewhere compare equal to null; they are
                    // removed, and x steps back so the next entry is not skipped.
                    if (itemsInReach[x] == null)
                    {
                        itemsInReach.RemoveAt(x);
                        x--;
                    }
                    else if (itemsInReach[x].gameObject == hit.transform.gameObject)
                    {
                        // If the storage has no room, the drop stays both in the world and in the
                        // list.
                        if (PickItem(itemsInReach[x].itemID))
                        {
                            Destroy(itemsInReach[x].gameObject);
                            itemsInReach.RemoveAt(x);
                            return;
                        }
                    } 
                }
            }
            
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ItemDrop")
        {
            TryToAddItemToItemsList(other.GetComponent<IS_ItemDrop>());
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "ItemDrop")
        {
            RemoveItemFromItemsList(other.GetComponent<IS_ItemDrop>());
        }
    }

	/// <summary>
	/// A drop already in the list is ignored, so entering its trigger again adds no duplicate.
	/// </summary>
	public void TryToAddItemToItemsList(IS_ItemDrop itemDrop)
	{
		for (int x = 0; x < itemsInReach.Count; x++)
		{
			if (itemDrop == itemsInReach [x])
			{
				return;
			}
		}
		itemsInReach.Add(itemDrop);
	}

	public void RemoveItemFromItemsList(IS_ItemDrop itemDrop)
	{
		for (int x = 0; x < itemsInReach.Count; x++)
		{
			if (itemDrop == itemsInReach [x])
			{
				
				itemsInReach.RemoveAt (x);
				return;
			}
		}
	}

    public bool PickItem(int itemID)
    {
        // Succeeds only when the storage has an empty slot that accepts the item.
        if (storage.GetItem(itemID))
        {
            audioSource.Play();
            FindObjectOfType<GameStatistics>().itemsPicked++;
            return true;
        }

        return false;
    }
}
