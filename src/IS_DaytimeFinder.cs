using UnityEngine;

public class IS_DaytimeFinder : MonoBehaviour {
public WS_DayNightCycle dayNightCycle;

public void FindAll()
{
    dayNightCycle = FindObjectOfType<WS_DayNightCycle>().GetComponent<WS_DayNightCycle>();


}


    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
}
