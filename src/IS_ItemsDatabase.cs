/*
 * Item definitions indexed by item ID, plus the shared mouse-held item and the sprite used for
 * empty slots.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

public class itemUnit
{
    public string title;
    public string description;
    public Sprite texture;
    public GameObject itemPrefab;
    public GameObject itemHoldPrefab;
    public int itemType; // "None" = -1, "Buildable" = 0, "Ranged" = 1, "Melee" = 2, "Consumable" = 3
    /// <summary>
    /// Index into the list of the handler that itemType selects.
    /// </summary>
    public int whichUnique;
}

public class IS_ItemsDatabase : MonoBehaviour {

    public List<itemUnit> items;

    public IS_MouseItem mouseItem;

    public Sprite emptyTexture;
}
