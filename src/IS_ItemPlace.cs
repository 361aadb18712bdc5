/*
 * One item slot in a storage UI. It holds an item ID (-1 for empty), shows that item's sprite, and
 * trades items with the mouse-held item kept by the database. A left click swaps the slot and
 * mouse contents, or, with FastItemReposition held, sends the item to the other storage through
 * the storage types handler. A right click drops the item into the world, and when isOther is set,
 * clicks go instead to the Deeper hooks that subclasses override.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class IS_ItemPlace : IS_InteractableMouse {

    public bool usedForInventory;
    public IS_ItemsStorage storage;
    public Image image;
    public int itemID = -1;

    public bool isOther;
    /// <summary>
    /// Set by a swap and cleared in UpdateIndividual, which Update runs after the click hooks, so
    /// it blocks only a second swap in the same pass.
    /// </summary>
    public bool clickOnlyOneTime;
    public IS_StorageTypesHandler storageTypesHandler;

    public bool usingRestrictedItems;
    public List<int> allowedItemsIDs;


    public override void StartIndividual()
    {
        GetTexture();
    }

    public override void UpdateIndividual()
    {
        clickOnlyOneTime = false;
    }

    public override void OnMouseClickLeftIndividual()
    {
        // Fast reordering of items
        if (Input.GetButton("FastItemReposition") && storageTypesHandler != null)
        {
            // Inventory slots send to the world storage and storage slots send to the player
            // inventory; the slot is emptied only if the transfer succeeded.
            if (usedForInventory)
            {
                if (storageTypesHandler.TransferItemToWorldStorage(itemID))
                {
                    GetItem(-1);
                }
            }
            else
            {
                if (storageTypesHandler.TransferItemToPlayerInventory(itemID))
                {
                    GetItem(-1);
                }
            }
        } else
        {
            // Normal item transfer
            if (isOther)
            {
                OnMouseClickLeftIndividualDeeper();
            }
            else if (!clickOnlyOneTime && CanIPlace(storage.database.mouseItem.itemID))
            {
                clickOnlyOneTime = true;

                // A slot holding 5 with the mouse holding 2 ends up holding 2, with the mouse
                // holding 5; an empty mouse simply picks the item up.
                int temp = itemID;
                GetItem(storage.database.mouseItem.itemID);

                storage.database.mouseItem.GetItem(temp);

                // Slots outside the inventory also refresh the physical storage after a swap.
                if (!usedForInventory)
                {
                    storageTypesHandler.UpdatePhysicalStorage();
                }
            }
        }
    }

    public virtual void OnMouseClickLeftIndividualDeeper()
    {
    }

    public virtual void OnMouseClickRightIndividualDeeper()
    {
    }

    public override void OnMouseClickRightIndividual()
    {
        if (isOther)
        {
            OnMouseClickRightIndividualDeeper();
        }
        else
        {
            DropItem();
        }
    }

    public override void OnMouseHoverIndividual()
    {


    }

    public void GetItem(int local_itemID)
    {
        itemID = local_itemID;
        GetTexture();
        storage.UpdateStorage();
    }

    public void DropItem()
    {
        // Looked up by name on every drop, so an object with that name must exist in the scene.
        Transform ItemDropPosition = GameObject.Find("ItemDropPosition").transform;

        if (itemID != -1)
        {
            Instantiate(storage.database.items[itemID].itemPrefab, ItemDropPosition.position, ItemDropPosition.rotation);
            FindObjectOfType<GameStatistics>().itemsDropped++;
        }
        GetItem(-1);
        storage.UpdateStorage();
    }

    public void GetTexture()
    {
        image.sprite = storage.GetTexture(itemID);
    }

    public bool CanIPlace(int local_itemID)
    {
        if (!usingRestrictedItems)
        {
            return true;
        }
        else
        {
            // Empty is always allowed, so a restricted slot can still be cleared.
            if (local_itemID == -1)
            {
                return true;
            }
            for (int x = 0; x < allowedItemsIDs.Count; x++)
            {
                if (allowedItemsIDs[x] == local_itemID)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
