/*
 * Advances currentTime as the sun's pitch in degrees, wrapping to -180 past 180, and slerps the
 * sun toward that angle. Between dayStartTime and dayEndTime, isNight is cleared and time runs at
 * 0.6 per second; otherwise isNight is set and time runs at 1 per second.
 */
using UnityEngine;

public class WS_DayNightCycle : MonoBehaviour {

    [Range(-120, 180)]
    public float currentTime;
    public GameObject sun;

    public bool isNight;
    public float dayStartTime;
    public float dayEndTime;
    public float timeSpeed = 1.0f;
    public float smooth = 1.0f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (currentTime > 180)
        {
            currentTime = -180;
        }
        if (currentTime < -180)
        {
            currentTime = -180;
        }

        if(currentTime >= dayStartTime && currentTime <= dayEndTime)
        {
            isNight = false;
            timeSpeed = 0.6f;
        }
        else
        {
            isNight = true;
            timeSpeed = 1.0f;
        }

        Quaternion targetRotation = Quaternion.Euler(currentTime, 0, 0);
        // The sun eases toward the target by smooth times deltaTime each frame, so it lags behind
        // currentTime.
        sun.transform.rotation = Quaternion.Slerp(sun.transform.rotation, targetRotation, Time.deltaTime * smooth);

        TimePassing();
	}

    public void TimePassing()
    {
        currentTime += Time.deltaTime * timeSpeed;
    }
}
