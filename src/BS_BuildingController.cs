/*
 * Spawns a buildable where this object's forward ray hits. ClickedBuild goes on only while
 * isBuilding is set and IS_MouseLockController.isInGame holds. Build casts up to
 * maxRaycastDistance against layerMask, instantiates the database prefab at index currentID at the
 * hit point, stamps that ID on it, counts it in GameStatistics and calls GetItem(-1) on the
 * selected inventory slot.
 */
using UnityEngine;

public class BS_BuildingController : MonoBehaviour
{

    public float maxRaycastDistance = 10f; //Maximal building distance

    public bool isBuilding;
    public int currentID;

    public LayerMask layerMask;

    public BS_BuildablesDatabase database;
    public IS_Inventory inventory;

    // Use this for initialization
    void Start()
    {
        database = GameObject.Find("BuildingSystemDatabase").GetComponent<BS_BuildablesDatabase>();
    }

    public void ClickedBuild()
    {
        if (isBuilding)
        {
            if (IS_MouseLockController.isInGame)
            {
                Build();
            }
        }
    }

    public void Build()
    {
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;

        if (Physics.Raycast(transform.position, forward, out hit, maxRaycastDistance, layerMask))
        {
            GameObject newObj = Instantiate(database.prefabsReal[currentID], hit.point, Quaternion.identity);
            newObj.GetComponent<BS_Buildable>().buildableID = currentID;

            FindObjectOfType<GameStatistics>().buildablesBuilded += 1;

            inventory.storage.itemPlaces[inventory.currentSelected].GetItem(-1);
        }
    }
}
