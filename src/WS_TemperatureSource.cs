/*
 * Inspector values for a temperature source; its Start and Update do nothing.
 */
using UnityEngine;

public class WS_TemperatureSource : MonoBehaviour
{
    public float temperature;
    public float emissionRate;
    public bool isConstantTemperature;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
