/*
 * Holds one world storage's item ID list and type codes; StorageTypesHandler reads and writes
 * itemsIDs while the storage is open, with -1 meaning an empty slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class IS_ItemsStoragePhysical : MonoBehaviour {

#region Publics.
    public List<int> itemsIDs;
    public IS_StorageTypesHandler storageTypesHandler;

    public int storageType = -1; //0= chest, 1= campfire
    public int storageLookType = 1; //0= chest, 1= campfire
#endregion

    void Start(){
        // The handler is found by object name, so the scene needs an object named
        // StorageTypesHandler.
        storageTypesHandler = GameObject.Find("StorageTypesHandler").GetComponent<IS_StorageTypesHandler>();

    }

    void Update(){
    
    }

    public void CloseStorage(){
    
    }
}
