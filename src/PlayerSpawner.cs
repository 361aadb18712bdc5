/*
 * Respawns the player at a random ground point inside this object's footprint, with full stats and
 * one randomly chosen starter item set. Start takes the half-extents from the scale and looks up
 * the player and inventory, and Update retries those lookups once a second while either is
 * missing. Spawn picks the point, restores stats, fills the inventory and moves the player;
 * SpawnWithDelay runs it 0.05 seconds later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// One starter kit: item ids handed to inventory slots in order.
/// </summary>
[Serializable]
public class unitStartItems
{
    public List<int> startItems;
}

public class PlayerSpawner : MonoBehaviour
{
    float maxSpawnDistanceX;
    float maxSpawnDistanceZ;
    public bool drawGizmo = true;

    public GameObject player;
    public IS_Inventory playerInventory;
    float findPlayerTimer;

    bool failed = false;

    public LayerMask layerMask;

    public Color gizmoColor;
    public Color gizmoColorFill;
    public Mesh gizmoMesh;

    public List<unitStartItems> startItemsSets;

    // Use this for initialization
    void Start()
    {
        // Half the local scale, so a scale of 20 on x allows offsets from -10 to 10 around the
        // position.
        maxSpawnDistanceX = transform.localScale.x / 2;
        maxSpawnDistanceZ = transform.localScale.z / 2;
        player = GameObject.FindGameObjectWithTag("Player");
        playerInventory = FindObjectOfType<IS_Inventory>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null || playerInventory == null)
        {
            // findPlayerTimer keeps growing after both lookups succeed; it only matters while one
            // is missing.
            if (findPlayerTimer >= 1)
            {
                findPlayerTimer = 0;
                player = GameObject.FindGameObjectWithTag("Player");
                playerInventory = FindObjectOfType<IS_Inventory>();
            }
        }
        findPlayerTimer += Time.deltaTime;
    }

    public void SpawnWithDelay()
    {
        Invoke("Spawn", 0.05f);
    }

    public bool Spawn()
    {
       
        if (player == null)
        {
            return false;
        }

        float x = UnityEngine.Random.Range(-maxSpawnDistanceX, maxSpawnDistanceX) + transform.position.x;
        float z = UnityEngine.Random.Range(-maxSpawnDistanceZ, maxSpawnDistanceZ) + transform.position.z;
        Vector3 pickedPositon = new Vector3(x, transform.position.y, z);

        // When no ground lies within 500 units below, Spawn returns false before changing stats or
        // inventory.
        pickedPositon = FindGroundPosition(pickedPositon);
        if (failed)
        {
            return false;
        }
        pickedPositon.y += 2;

        player.GetComponent<DS_Player>().health = 100;
        player.GetComponent<DS_Player>().hunger = 100;
        player.GetComponent<DS_Player>().hydration = 100;
        player.GetComponent<DS_Player>().isDead = false;

        // The int overload excludes the upper bound, so this gives an index from 0 to Count-1; an
        // empty list makes the indexing below throw.
        int randomSet = UnityEngine.Random.Range(0, startItemsSets.Count);

        // Only slots 0 to 36 are written, so ids past the 37th are dropped. The next loop passes
        // -1 to every slot after the set; for example, a 5-item set clears slots 5 to 36.
        for (int i = 0; i < startItemsSets[randomSet].startItems.Count && i < 37; i++)
        {
            playerInventory.storage.itemPlaces[i].GetItem(startItemsSets[randomSet].startItems[i]);
        }

        for (int i = startItemsSets[randomSet].startItems.Count; i < 37; i++)
        {
            playerInventory.storage.itemPlaces[i].GetItem(-1);
        }

        player.transform.position = pickedPositon;
        
        return true;
    }

    public Vector3 FindGroundPosition(Vector3 pickedPosition)
    {
        Vector3 returnVector = Vector3.zero;
       
        failed = false;
        RaycastHit hit;
        if (Physics.Raycast(pickedPosition, Vector3.down, out hit, 500, layerMask))
        {
            returnVector = hit.point;
        }
        else
        {
            failed = true;
        }


        return returnVector;
    }

    private void OnDrawGizmos()
    {
        if (drawGizmo)
        {
            Gizmos.color = gizmoColorFill;
            Gizmos.DrawMesh(gizmoMesh, transform.position, transform.rotation, transform.localScale);
            Gizmos.color = gizmoColor;
            Gizmos.DrawWireMesh(gizmoMesh, transform.position, transform.rotation, transform.localScale);
        }
    }
}
