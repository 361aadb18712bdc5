/*
 * Rebuilds the list of storages from the objects tagged PhysicalStorage on each
 * FindAllPhysicalStorages call, clearing earlier entries first.
 */
using UnityEngine;
using System.Collections.Generic;

public class IS_PhysicalStoragesFinder : MonoBehaviour {

    public List<IS_ItemsStoragePhysical> physicalStorages;

    public void FindAllPhysicalStorages(){


        physicalStorages.Clear();

        GameObject[] tagsPhysicalStorage = GameObject.FindGameObjectsWithTag("PhysicalStorage");

                // A tagged object without the component adds a null entry.
                foreach (GameObject oneTag in tagsPhysicalStorage) {
                    //Add to list.
                    physicalStorages.Add(oneTag.GetComponent<IS_ItemsStoragePhysical>());
        }
    }

    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
}
