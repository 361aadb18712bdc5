/*
 * Toggles slow motion on each press of the SlowMotion button by setting Time.timeScale to amount,
 * or back to 1.
 */
using UnityEngine;

public class MS_Slowmotion : MonoBehaviour
{
    public bool inSlowMo;
    public float amount;
    public bool needToEnter;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("SlowMotion"))
        {
            if (!inSlowMo)
            {
                EnterSlowMo();
            }
            else
            {
                ExitSlowMo();
            }
        }
    }

    public void EnterSlowMo()
    {
        Time.timeScale = amount;
        // The physics step is scaled with timeScale so physics keeps the same number of steps per
        // scaled second; 0.02 is Unity's default step, so an amount of 0.5 gives 0.01.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        inSlowMo = true;
        needToEnter = false;
    }

    public void ExitSlowMo()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
        inSlowMo = false;
        needToEnter = false;
    }
}
