using UnityEngine;
using System.Collections.Generic;

public class IS_StorageTypesHandler : MonoBehaviour {

#region Publics.
public IS_ItemsStorage playerItemsStorage;
public IS_FullInventory fullInventory;
public List<IS_ItemsStorage> storages;
public IS_ItemsStoragePhysical physicalStorage;
public bool isOpened;

public GameObject playerInventoryItemPlaces;

#endregion

#region Privates.
bool canClose; //for fixing same frame in inventory open.
public bool canOpenPhysicalStorageAgain;

bool needUpdate;
#endregion

    void Start(){

    }


    void Update(){
        if(needUpdate){
            UpdatePhysicalStorage();
            needUpdate = false;
        }
        if (Input.GetButtonDown("OpenInventory") || Input.GetButtonDown("OpenChest")) {
            if(!InGameMenuHandler.inPause){
            if(physicalStorage != null){
                //When storage is open then we close instead.
                if(isOpened && canClose){
                    CloseStorage();
                }
            }
        }
        }
        canClose = true; //End of Frame.

    }
    public void ClickedOpenButton()
    {
        if(!InGameMenuHandler.inPause){
            if(physicalStorage != null){
                //When storage is open then we close instead.
                if(isOpened && canClose){
                    CloseStorage();
                }
            }
        }
    }

    public void CloseStorage(){
           //Clearing props 
           playerInventoryItemPlaces.SetActive(false);
           canOpenPhysicalStorageAgain = false;

            if(physicalStorage.storageType == 1){ //1 = campfire
            storages[0].gameObject.SetActive(false);
            }

        physicalStorage.CloseStorage();
        physicalStorage = null;
        isOpened = false;
        canClose = true;

        fullInventory.CloseStorage();
    }
    public void OpenStorage(IS_ItemsStoragePhysical whatStorage){
        if(!isOpened){ //if not already opened.

            playerInventoryItemPlaces.SetActive(true);
            canOpenPhysicalStorageAgain = false;

        physicalStorage = whatStorage;

        RetrieveInformationFromPhysical();

        isOpened = true;
        canClose = false;

        fullInventory.OpenStorage();
        }

    }

    public void RetrieveInformationFromPhysical(){//load

        if(physicalStorage.storageType == 1){ //Campfire

            storages[0].gameObject.SetActive(true); //opening whole storage only if storage type is campfire.

            for(int i=0; i<9; i++){ //9 campfire slots.
            storages[0].itemPlaces[i].GetItem(physicalStorage.itemsIDs[i]);
            }
        }
    }

    public void UpdatePhysicalStorage(){ //save
        if(physicalStorage.storageType == 1){ //Campfire
            for(int i=0; i<9; i++){  //9 campfire slots.
                physicalStorage.itemsIDs[i] = storages[0].itemPlaces[i].itemID;
            }
        }

    }

    public bool TransferItemToWorldStorage(int itemID){

        if(physicalStorage != null){
        for(int i=0; i<physicalStorage.itemsIDs.Count; i++){
            if(physicalStorage.itemsIDs[i] == -1){
                //found slot empty and writing.
                physicalStorage.itemsIDs[i] = itemID;

                RetrieveInformationFromPhysical();
                return true;  //true = transfering proccess complete. GetItem = false continuing with other inventories after this one.
            }
        }
        }

        return false;
    }


    public bool TransferItemToPlayerInventory(int itemID){

        bool hasAdded = playerItemsStorage.GetItem(itemID); //storage itemplace.

        needUpdate = true; //to update from real inventory to one physical storage list.
        return hasAdded;
    }

    
}
