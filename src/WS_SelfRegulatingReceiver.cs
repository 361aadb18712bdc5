/*
 * A temperature receiver that moves its own currentTemperature toward targetedTemperature every
 * frame by normalizingSpeed times the gap.
 */
using UnityEngine;

public class WS_SelfRegulatingReceiver : WS_TemperatureReceiver
{
    public float targetedTemperature;
    public float energyConsumed;
    public float normalizingSpeed = 0.01f;

    public override void IndividualStart()
    {
    }

    public override void IndividualUpdate()
    {
        NormalizeTemperature();
    }

    public void NormalizeTemperature()
    {
        float diff = targetedTemperature - currentTemperature;
        // The step is proportional to the gap, so it never overshoots: going from 10 toward 20 at
        // 0.01, the first frame adds 0.1.
        float change = Mathf.Abs(diff) * normalizingSpeed;

        if (diff > 0)
        {
            currentTemperature += change;
        }
        if (diff < 0)
        {
            currentTemperature -= change;
        }
    }
}
