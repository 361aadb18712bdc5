/*
 * Opens the world storage the player is looking at: the OpenChest button or ClickedOpenChest casts
 * a ray forward and passes any hit storage to StorageTypesHandler.OpenStorage.
 */
using UnityEngine;

public class IS_PlayerRaycasts : MonoBehaviour {
    public LayerMask layerMask;
    public IS_StorageTypesHandler storageTypesHandler;

    void Start () {

    }

    void Update () {

        if(Input.GetButtonDown("OpenChest") && IS_MouseLockController.isInGame && storageTypesHandler.canOpenPhysicalStorageAgain){
            RaycastStorageOpen();
        }
        // A cleared flag blocks opening for this Update only, then is set back to true.
        if(!storageTypesHandler.canOpenPhysicalStorageAgain){
            storageTypesHandler.canOpenPhysicalStorageAgain = true;
            }
    }

    public void ClickedOpenChest(){
        RaycastStorageOpen();
    }

    public void RaycastStorageOpen()
    {

        Vector3 fwd = transform.TransformDirection(Vector3.forward);

        RaycastHit out_hit;

        // Ray length is 100 units, limited to layerMask; out_hit.transform is the rigidbody's
        // transform when the collider has one.
        if (Physics.Raycast(transform.position, fwd, out out_hit, 100, layerMask))
        {
           IS_ItemsStoragePhysical physicalStorage = out_hit.transform.GetComponent<IS_ItemsStoragePhysical>();
            
            if (physicalStorage != null) //if looking on chest.
            {
               storageTypesHandler.OpenStorage(physicalStorage);
            }
        }
        else
        {
            //chest not found in distance.
        }

    }
}
