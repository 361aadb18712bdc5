/*
 * Groups item slots into one storage. It maps item IDs to sprites, puts a new item into the first
 * free slot that accepts it, and raises needUpdate whenever a slot changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class IS_ItemsStorage : MonoBehaviour {

    public IS_ItemsDatabase database;
    public List<IS_ItemPlace> itemPlaces;
    public bool isInventory;
    public bool needUpdate;

	void Start () {
	
	}
	

	void Update () {
	
	}

    public Sprite GetTexture(int x)
    {
        if (x == -1)
        {
            return database.emptyTexture;
        }
        else
        {
            return database.items[x].texture;
        }
    }

    /// <summary>
    /// Returns false when no empty slot accepts the item, leaving the item with the caller.
    /// </summary>
    public bool GetItem(int itemID)
    {
        for (int x = 0; x < itemPlaces.Count; x++)
        {
            if (itemPlaces[x].itemID == -1 && itemPlaces[x].CanIPlace(itemID))
            {
                itemPlaces[x].GetItem(itemID);
                return true;
            }
        }
        return false;
    }

    public void UpdateStorage()
    {
        needUpdate = true;
    }
}
