/*
 * Exposes public fields to the Inspector, including offsets, distances, speeds, the ledge and
 * player transforms, a FirstPersonController, and Vector3 markers with timing values. It also
 * declares methods and trigger callbacks, but all of their bodies are empty, so none of these
 * fields are read or written and the component changes nothing at runtime.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class MS_LedgeGrab : MonoBehaviour
{

    public bool needToGrab;
    public bool isHanging;
    public float hangOffsetX;
    public float hangOffsetY;
    public float hangOffsetZ;                    //This is used for the player to hang off the ledge
    public float pullUpDistance;
    public float startGrabConsiderDistance = 5f;
    /// <summary>
    /// Two fields share one declaration, defaulting to 2 and 0.5.
    /// </summary>
    public float hangingDistanceY = 2f, hangingDistanceX = 0.5f;
    public float speed = 1.0f;
    public float sideClimbSpeed = 1.0f;
    public Transform ledgeTransform;                //The ledge transform
    public Transform playerTransform;
    public Vector3 capturedPosition;                  //The position of the player when you were hanging
    public FirstPersonController controller;
    public Vector3 startMarker;
    public Vector3 endMarker;
    public float startTime;
    public float journeyLength;
    public float movX;
    public float movZ;

    public float distCovered;
    public float fracJourney;
    public bool isPullingUp;



    // Use this for initialization
    void Start()
    {
        
    }

    

    /// <summary>
    /// Both float parameters are ignored.
    /// </summary>
    public void Raycasting(float rayPosX, float rayPosY)
    {
        
    }
   

    // Update is called once per frame
    void Update()
    {
     
    }

    public void StartHanging()
    {
        
    }


    public void InHanging()
    {
      
    }

    public void PullUp()
    {                          
        
    }

    public void StopHanging()
    {
      
    }


    private void OnTriggerStay(Collider other)
    {
        
    }

    private void OnTriggerExit(Collider other)
    {
        
    }
}
