/*
 * Base for temperature receivers: Unity's Start and Update forward to the virtual IndividualStart
 * and IndividualUpdate, which subclasses override.
 */
using UnityEngine;

public class WS_TemperatureReceiver : MonoBehaviour
{
    public float currentTemperature;
    
    // Use this for initialization
    void Start()
    {
        IndividualStart();
    }

    // Update is called once per frame
    void Update()
    {
        IndividualUpdate();
    }

    public virtual void IndividualStart()
    {
    }

    public virtual void IndividualUpdate()
    {
    }
}
