/*
 * Manages the hotbar. currentSelected picks one of the storage's slots and is changed by the
 * scroll wheel or the five select buttons. The item in that slot decides which tool handler is
 * active and which model sits in the hand. Whenever the selection moves or the storage raises
 * needUpdate, SelectionChanged switches handlers, moves the highlight and rebuilds the held model.
 */
using UnityEngine;
using System.Collections.Generic;

public class IS_Inventory : MonoBehaviour {

    public IS_ItemsStorage storage;
    public Transform handItemPlace;
    public GameObject currentHandItem;
    public List<GameObject> highlights;
    public int currentSelected;
    /// <summary>
    /// Item type of the last non-empty slot that scrolling or a storage refresh found selected; -1
    /// until one is seen.
    /// </summary>
    public int lastHandItemType = -1;
    public BS_BuildingController buildingController;
    public DS_RangedHandler rangedHandler;
    public DS_MeleeHandler meleeHandler;
    public DS_ConsumablesHandler consumablesHandler;
    /// <summary>
    /// Never set true here; Update clears it each frame, so it lasts at most until this component's
    /// next Update.
    /// </summary>
    public bool justConsumed;

	// Use this for initialization
	void Start () {
        FixSelected();
        SelectionChanged();
	}
	

	void Update () {

        if (Input.GetAxis("Mouse ScrollWheel") < 0f)
        {
            // While building and holding EditBuildableRotation, scrolling does not change the
            // selection.
            if (!buildingController.isBuilding || !Input.GetButton("EditBuildableRotation"))
            {
                // Scrolling down moves to the next slot. FixSelected clamps instead of wrapping,
                // so with five highlights, scrolling past slot 4 stays on 4.
                currentSelected ++;
                FixSelected();
                if (storage.itemPlaces[currentSelected].itemID != -1)
                {
                    lastHandItemType = storage.database.items[storage.itemPlaces[currentSelected].itemID].itemType;
                }
                SelectionChanged();
            }
        }

        else if (Input.GetAxis("Mouse ScrollWheel") > 0f)
        {
            if (!buildingController.isBuilding || !Input.GetButton("EditBuildableRotation"))
            {
                currentSelected--;
                FixSelected();
                if (storage.itemPlaces[currentSelected].itemID != -1)
                {
                    lastHandItemType = storage.database.items[storage.itemPlaces[currentSelected].itemID].itemType;
                }
                SelectionChanged();
            }
        }

        // Any slot change in the storage raises needUpdate, so the hand is refreshed and the flag
        // is cleared here.
        if (storage.needUpdate)
        {
            if (storage.itemPlaces[currentSelected].itemID != -1)
            {
                lastHandItemType = storage.database.items[storage.itemPlaces[currentSelected].itemID].itemType;
            }
            SelectionChanged();
            storage.needUpdate = false;
        }

        if (justConsumed)
        {
            justConsumed = false;
        }

	}

    /// <summary>
    /// Keeps the index within the highlights list, which sets the slot count; the storage needs at
    /// least that many slots.
    /// </summary>
    public void FixSelected()
    {
        if (currentSelected > highlights.Count - 1) {
            currentSelected = highlights.Count - 1;
        }

        if (currentSelected < 0)
        {
            currentSelected = 0;
        }
    }

    public void SelectionChanged()
    {
        // All handlers are switched off before one is switched on by item type; types outside 0 to
        // 3 leave none active.
        if (storage.itemPlaces[currentSelected].itemID >= 0)
        {
            buildingController.isBuilding = false;
            rangedHandler.inUsing = false;
            meleeHandler.inUsing = false;
            consumablesHandler.inUsing = false;

            if (storage.database.items[storage.itemPlaces[currentSelected].itemID].itemType == 0)
            {
                buildingController.currentID = storage.database.items[storage.itemPlaces[currentSelected].itemID].whichUnique;
                buildingController.isBuilding = true;
            }
            else if (storage.database.items[storage.itemPlaces[currentSelected].itemID].itemType == 1)
            {
                rangedHandler.currentWeaponID = storage.database.items[storage.itemPlaces[currentSelected].itemID].whichUnique;
                rangedHandler.WeaponChanged();
                rangedHandler.inUsing = true;
            }
            else if (storage.database.items[storage.itemPlaces[currentSelected].itemID].itemType == 2)
            {
                meleeHandler.currentWeaponID = storage.database.items[storage.itemPlaces[currentSelected].itemID].whichUnique;
                meleeHandler.inUsing = true;
            }
            else if (storage.database.items[storage.itemPlaces[currentSelected].itemID].itemType == 3)
            {
                consumablesHandler.currentConsumableID = storage.database.items[storage.itemPlaces[currentSelected].itemID].whichUnique;
                consumablesHandler.inUsing = true;
            }
        }
        else if (storage.itemPlaces[currentSelected].itemID == -1)
        {
            buildingController.isBuilding = false;
            meleeHandler.currentWeaponID = -1;
            rangedHandler.inUsing = false;
            meleeHandler.inUsing = true;
            consumablesHandler.inUsing = false;
        }

        // Only the selected slot's highlight stays visible.
        for (int x = 0; x < highlights.Count; x ++)
        {
            highlights[x].gameObject.SetActive(false);
        }

        highlights[currentSelected].gameObject.SetActive(true);

        PlaceInHand();
    }

    /// <summary>
    /// These buttons set slots 0 to 4 directly, without FixSelected and without changing
    /// lastHandItemType, so at least five highlights and slots are needed.
    /// </summary>
    public void Clicked_Select_01()
    {
        currentSelected = 0;
        SelectionChanged();
    }

    public void Clicked_Select_02()
    {
        currentSelected = 1;
        SelectionChanged();
    }

    public void Clicked_Select_03()
    {
        currentSelected = 2;
        SelectionChanged();
    }

    public void Clicked_Select_04()
    {
        currentSelected = 3;
        SelectionChanged();
    }

    public void Clicked_Select_05()
    {
        currentSelected = 4;
        SelectionChanged();
    }

    public void PlaceInHand()
    {
        // A consumable that was just consumed keeps its model for half a second; any other held
        // model is removed at once, before the new one is created.
        if (lastHandItemType == 3 && justConsumed)
        {
            Destroy(currentHandItem, 0.5f);
        }
        else
        {
            DestroyImmediate(currentHandItem);
        }
        if (storage.itemPlaces[currentSelected].itemID >= 0)
        {
            // Spawns the item's hold prefab at the hand point and parents it there so it follows
            // the hand.
            currentHandItem = Instantiate(storage.database.items[storage.itemPlaces[currentSelected].itemID].itemHoldPrefab, handItemPlace.position, handItemPlace.rotation);
            currentHandItem.transform.parent = handItemPlace;
        }
    }

}
