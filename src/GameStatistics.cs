/*
 * Public counters that other scripts bump directly, such as AI_Character adding kills and
 * BS_BuildingController adding builds. Only timePlayed advances on its own, adding Time.deltaTime
 * every Update.
 */
using UnityEngine;

public class GameStatistics : MonoBehaviour
{

    public int zombiesKilled;
    public int itemsPicked;
    public int itemsDropped;
    public int buildablesBuilded;
    public int shotsShooted;
    public int timesJumped;
    public int itemsCrafted;
    public int hitsHitted;

    public float distanceWalked;
    public float distanceRan;
    public float healthLost;
    public float hungerLost;
    public float hydrationLost;
    public float timePlayed;

    public string playerName;

    // Update is called once per frame
    void Update()
    {
        timePlayed += Time.deltaTime;
    }
}
