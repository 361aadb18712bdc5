/*
 * Spawns a random prefab from elements on the ground inside this object's footprint, but only
 * while the player is within activeDistance. Update finds the day-night cycle again if it is
 * missing, and the player once a second. It then advances a timer that runs speedAtNightMultiplier
 * times faster at night; reaching timeToSpawn makes one TryToSpawn attempt and resets the timer.
 * TryToSpawn rolls against successfulSpawnChance, picks a point and a prefab, and instantiates the
 * prefab above the ground found by a downward ray.
 */
using System.Collections.Generic;
using UnityEngine;

public class UniversalSpawner : MonoBehaviour
{
    public WS_DayNightCycle dayNightHandler;
    public float speedAtNightMultiplier = 4; 

    //success
    public float activeDistance;
    public float timeToSpawn;
    [Range(0, 100)]
    public float successfulSpawnChance;

    //component
    public List<GameObject> elements;

    //not important
    float maxSpawnDistanceX;
    float maxSpawnDistanceZ;
    public float timer;
    public GameObject player;
    float findPlayerTimer;

    bool failed = false;

    public LayerMask layerMask;

    public Color gizmoColor;
    public Color gizmoColorFill;
    public Mesh gizmoMesh;
    public Color activeDistanceColorFill;

    public bool showActiveDistance;

    // Use this for initialization
    void Start()
    {
        maxSpawnDistanceX = transform.localScale.x / 2;
        maxSpawnDistanceZ = transform.localScale.z / 2;
        player = GameObject.FindGameObjectWithTag("Player");
        dayNightHandler = FindObjectOfType<WS_DayNightCycle>();
    }

    // Update is called once per frame
    void Update()
    {
        if (dayNightHandler == null)
        {
            dayNightHandler = FindObjectOfType<WS_DayNightCycle>();
        }
        if (player == null)
        {
            if (findPlayerTimer >= 1)
            {
                findPlayerTimer = 0;
                player = GameObject.FindGameObjectWithTag("Player");
            }
        }
        findPlayerTimer += Time.deltaTime;

        if (player != null)
        {
            if (Vector3.Distance(player.transform.position, this.transform.position) <= activeDistance)
            {

                // Recomputed every active frame, so scaling the object at runtime changes the
                // spawn area.
                maxSpawnDistanceX = transform.localScale.x / 2;
                maxSpawnDistanceZ = transform.localScale.z / 2;
               

                // Without a day-night cycle it is always day. Example: a multiplier of 4 with
                // timeToSpawn 10 gives an attempt every 2.5 seconds at night.
                if (dayNightHandler != null && dayNightHandler.isNight)
                {
                    timer += Time.deltaTime * speedAtNightMultiplier;
                }
                else
                {
                    timer += Time.deltaTime;
                }

                if (timer >= timeToSpawn)
                {
                    TryToSpawn();
                    // The reset also follows a failed roll or ground search, so a failed attempt
                    // still uses up a full interval.
                    timer = 0;
                }
            }
        }
    }

    public void TryToSpawn()
    {
        // Both arguments are ints, so the roll is a whole number from 0 to 99; a chance of 30
        // passes on rolls 0 through 29, which is 30 in 100.
        float rand = UnityEngine.Random.Range(0, 100);

        if (rand < successfulSpawnChance)
        {
            float x = UnityEngine.Random.Range(-maxSpawnDistanceX, maxSpawnDistanceX) + transform.position.x;
            float z = UnityEngine.Random.Range(-maxSpawnDistanceZ, maxSpawnDistanceZ) + transform.position.z;
            Vector3 pickedPositon = new Vector3(x, transform.position.y, z);
            int randUnit = UnityEngine.Random.Range(0, elements.Count);

            pickedPositon = FindGroundPosition(pickedPositon);
            if (failed)
            {
                return;
            }
            // The spawn point is raised by the prefab's world y scale above the ground hit, so a
            // prefab of scale 2 appears 2 units up.
            pickedPositon.y += elements[randUnit].transform.lossyScale.y;

            Instantiate(elements[randUnit], pickedPositon, Quaternion.identity);
        }
        else
        {
            return;
        }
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
        Gizmos.color = gizmoColorFill;
        Gizmos.DrawMesh(gizmoMesh, transform.position, transform.rotation, transform.localScale);
        Gizmos.color = gizmoColor;
        Gizmos.DrawWireMesh(gizmoMesh, transform.position, transform.rotation, transform.localScale);

        if (showActiveDistance)
        {
            Gizmos.color = activeDistanceColorFill;
            Gizmos.DrawSphere(transform.position, activeDistance);
        }
    }
}
