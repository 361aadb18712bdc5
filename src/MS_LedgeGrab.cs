/*
 * Lets the player grab a ledge, hang from it, move along it and pull up onto it, by writing the
 * player transform's position each frame, like MS_Ladder. Staying in a trigger that carries
 * MS_Ledge stores that ledge and sets needToGrab; Raycasting then casts one forward ray per hand,
 * and when both hit the ledge, StartHanging records the player position and sets isHanging here
 * and on the controller, which stops gravity. While hanging, InHanging moves the player sideways
 * along the ledge, and Jump or Vertical up starts PullUp, which carries the player from startMarker
 * to endMarker at speed and then lets go. Leaving the ledge's trigger lets go too, except
 * during a pull-up.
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
    /// The hands' rays start hangingDistanceY above and hangingDistanceX to each side of the player;
    /// a pull-up also carries the player hangingDistanceX forward over the ledge.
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
    /// Casts a forward ray for each hand, rayPosY up and rayPosX to the left and to the right, and
    /// starts hanging when both hit the ledge within startGrabConsiderDistance.
    /// </summary>
    public void Raycasting(float rayPosX, float rayPosY)
    {
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Vector3 rayPos = transform.position + transform.up * rayPosY;

        RaycastHit hitLeft;
        RaycastHit hitRight;
        if (Physics.Raycast(rayPos - transform.right * rayPosX, fwd, out hitLeft, startGrabConsiderDistance) && Physics.Raycast(rayPos + transform.right * rayPosX, fwd, out hitRight, startGrabConsiderDistance))
        {
            if (hitLeft.transform.gameObject == ledgeTransform.gameObject && hitRight.transform.gameObject == ledgeTransform.gameObject)
            {
                StartHanging();
            }
        }
    }
   

    // Update is called once per frame
    void Update()
    {
        if (isPullingUp)
        {
            distCovered = (Time.time - startTime) * speed;
            fracJourney = distCovered / journeyLength;
            playerTransform.position = Vector3.Lerp(startMarker, endMarker, fracJourney);
            if (fracJourney >= 1)
            {
                StopHanging();
            }
        }
        else if (isHanging)
        {
            InHanging();

            if (Input.GetButtonDown("Jump") || Input.GetAxis("Vertical") > 0)
            {
                PullUp();
            }
        }
        else if (needToGrab)
        {
            Raycasting(hangingDistanceX, hangingDistanceY);
        }
    }

    public void StartHanging()
    {
        isHanging = true;
        controller.isHanging = true;
        capturedPosition.x = playerTransform.position.x;        //Capture the position of the transform
        capturedPosition.y = playerTransform.position.y;
        capturedPosition.z = playerTransform.position.z;
        hangOffsetX = 0;
        hangOffsetY = 0;
        hangOffsetZ = 0;
    }


    public void InHanging()
    {
        // Yaw of the ledge in the world, as in MS_Ladder.InClimbing.
        float ledgeRot = ledgeTransform.rotation.eulerAngles.y;
        movX = Mathf.Sin(Mathf.Deg2Rad * ledgeRot);
        movZ = Mathf.Sin(Mathf.Deg2Rad * (90f - ledgeRot));

        if (Input.GetAxis("Horizontal") < 0)
        {
            hangOffsetX -= movZ * sideClimbSpeed * Time.deltaTime;
            hangOffsetZ += movX * sideClimbSpeed * Time.deltaTime;
        }
        if (Input.GetAxis("Horizontal") > 0)
        {
            hangOffsetX += movZ * sideClimbSpeed * Time.deltaTime;
            hangOffsetZ -= movX * sideClimbSpeed * Time.deltaTime;
        }

        Vector3 v = new Vector3(capturedPosition.x, capturedPosition.y, capturedPosition.z);
        v.y = capturedPosition.y + hangOffsetY;
        v.x = capturedPosition.x - hangOffsetX;
        v.z = capturedPosition.z - hangOffsetZ;
        playerTransform.position = v;
    }

    public void PullUp()
    {                          
        isPullingUp = true;
        startMarker = playerTransform.position;
        endMarker = startMarker + Vector3.up * pullUpDistance + transform.TransformDirection(Vector3.forward) * hangingDistanceX;
        startTime = Time.time;
        journeyLength = Vector3.Distance(startMarker, endMarker);
    }

    public void StopHanging()
    {
        isHanging = false;
        isPullingUp = false;
        controller.isHanging = false;
    }


    private void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<MS_Ledge>() != null)
        {
            ledgeTransform = other.transform;
            needToGrab = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<MS_Ledge>() != null)
        {
            needToGrab = false;
            if (!isPullingUp)
            {
                StopHanging();
            }
        }
    }
}
