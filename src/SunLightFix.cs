/*
 * Eases the sun light's shadow strength and intensity, and the scene ambient intensity, between
 * day and night values, blends fog colour between dayFogColor and nightFogColor, and hides the moon
 * (mesic) when day begins and shows it when night begins. The phase comes from comparing the
 * day-night cycle's currentTime with fogDayStart and fogDayEnd. isNight and isNightFog remember
 * the last phase, so each lerp timer restarts at zero when the phase changes. Every frame adds
 * deltaTime, and Mathf.Lerp clamps the factor at 1.
 */
using UnityEngine;

public class SunLightFix : MonoBehaviour
{
    public WS_DayNightCycle dayNightCycle;

    public Light light;
    public GameObject mesic;

    public float value;
    public float lerpTime_shadow;
    public float lerpTime_intensity;
    public float lerpTime_fog;
    public bool isNight;
    public bool isNightFog;

    public Color dayFogColor;
    public Color nightFogColor;
    public float fogDayStart;
    public float fogDayEnd;

    public float lerpSpeedMultiplier = 1;
    public float lerpSpeedMultiplierFog = 1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (dayNightCycle.currentTime >= fogDayStart && dayNightCycle.currentTime <= fogDayEnd)
        {
            if (isNight)
            {
                lerpTime_shadow = 0;
                lerpTime_intensity = 0;
                mesic.gameObject.SetActive(false);
            }

            lerpTime_shadow += Time.deltaTime;
            lerpTime_intensity += Time.deltaTime;
            isNight = false;

            light.shadowStrength = Mathf.Lerp(1.0f, 0.50f, lerpTime_shadow * lerpSpeedMultiplier);
            // Because of the factor of 5, intensity reaches 1 after 0.2 seconds at multiplier 1,
            // while shadows take 1 second and ambient about 0.67 seconds.
            light.intensity = Mathf.Lerp(0.15f, 1, lerpTime_intensity * lerpSpeedMultiplier *5);
            RenderSettings.ambientIntensity = Mathf.Lerp(0.09f, 0.7f, lerpTime_intensity * lerpSpeedMultiplier * 1.5f);
        }
        else
        {
            if (isNight == false)
            {
                lerpTime_shadow = 0;
                lerpTime_intensity = 0;
                mesic.gameObject.SetActive(true);
            }

            lerpTime_shadow += Time.deltaTime;
            lerpTime_intensity += Time.deltaTime;
            isNight = true;

            light.shadowStrength = Mathf.Lerp(0.15f, 1.0f, lerpTime_shadow * lerpSpeedMultiplier);
            light.intensity = Mathf.Lerp(1, 0.1f, lerpTime_intensity * lerpSpeedMultiplier);
            RenderSettings.ambientIntensity = Mathf.Lerp(0.7f, 0.09f, lerpTime_intensity * lerpSpeedMultiplier);
        }

      

        if (dayNightCycle.currentTime >= fogDayStart && dayNightCycle.currentTime <= fogDayEnd)
        {
            if (isNightFog)
            {
                lerpTime_fog = 0;
            }
            lerpTime_fog += Time.deltaTime * lerpSpeedMultiplierFog;
            isNightFog = false;

            RenderSettings.fogColor = Color.Lerp(nightFogColor, dayFogColor, lerpTime_fog);
        }
        else
        {
            if (isNightFog == false)
            {
                lerpTime_fog = 0;
            }

            lerpTime_fog += Time.deltaTime * lerpSpeedMultiplierFog;
            isNightFog = true;

            // Color.Lerp also clamps, so the fog reaches nightFogColor after
            // 1/lerpSpeedMultiplierFog seconds.
            RenderSettings.fogColor = Color.Lerp(dayFogColor, nightFogColor, lerpTime_fog);
        }
    }
}
