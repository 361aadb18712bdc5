using UnityEngine;
using System.Collections.Generic;

public class IS_ItemsDropsFinder : MonoBehaviour {
    public List<IS_ItemDrop> itemDrops;

    public void FindAllItemDrops(){

        itemDrops.Clear();

        GameObject[] tagsItemsDrops = GameObject.FindGameObjectsWithTag("ItemDrop");

                foreach (GameObject oneTag in tagsItemsDrops) {
                    //Adding all of the itemdrops to the list.
                    itemDrops.Add(oneTag.GetComponent<IS_ItemDrop>());
        }
    }


    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
}
