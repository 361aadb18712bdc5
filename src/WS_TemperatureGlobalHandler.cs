/*
 * Fills the receiver and source lists on Start with the scene's active ones, and every frame
 * SetTemperatures adds to each receiver the heat of each source, times throughWallTemperatureMultiply
 * when something in layerMask lies between them. CalcTemperature returns the heat a source adds to a
 * receiver, which is zero unless the source is hotter.
 */
using System.Collections.Generic;
using UnityEngine;

public class WS_TemperatureGlobalHandler : MonoBehaviour
{
    public LayerMask layerMask;
    public List<WS_TemperatureReceiver> receivers;
    public List<WS_TemperatureSource> sources;

    public float throughWallTemperatureMultiply = 0.33f;
    public float efficiency = 0.0001f;
    // Use this for initialization
    void Start()
    {
        receivers.Clear();
        sources.Clear();

        receivers.AddRange(FindObjectsOfType<WS_TemperatureReceiver>());
        sources.AddRange(FindObjectsOfType<WS_TemperatureSource>());
    }

    // Update is called once per frame
    void Update()
    {
        SetTemperatures();
    }

    public void SetTemperatures()
    {
        for (int r = 0; r < receivers.Count; r++)
        {
            for (int s = 0; s < sources.Count; s++)
            {
                Vector3 direction = receivers[r].transform.position - sources[s].transform.position;
                float distance = direction.magnitude;
                float temperature = CalcTemperature(sources[s].temperature, distance, sources[s].emissionRate, receivers[r].currentTemperature);

                RaycastHit hit;
                if (Physics.Raycast(sources[s].transform.position, direction, out hit, distance, layerMask))
                {
                    if (hit.transform != receivers[r].transform) //The receiver's own collider is not a wall.
                    {
                        temperature *= throughWallTemperatureMultiply;
                    }
                }

                receivers[r].currentTemperature += temperature;
            }
        }
    }

    public float CalcTemperature(float temperature, float distance, float emissionRate, float currentTemperature)
    {
        if (currentTemperature >= temperature)
        {
            return 0;
        }

        temperature -= currentTemperature;

        // Reach is a tenth of the temperature gap and falls off linearly: a gap of 50 reaches 5
        // units, so at distance 2 distanceMul is 0.6.
        float tempDiv = temperature / 10;
        float distanceMul = 1.0f - (distance / tempDiv);
        if ((distanceMul * temperature * efficiency * emissionRate) > 0)
        {
            return distanceMul * temperature * efficiency * emissionRate;
        }
        return 0;
    }
}
