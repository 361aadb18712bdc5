/*
 * Moves the player along a ladder by writing the player transform's position each frame. Entering
 * a Ladder-tagged trigger stores that ladder and enables a forward raycast, and a ray hit on it
 * calls StartClimbing, which records the player position and zeroes the offsets. While climbing,
 * InClimbing grows the offsets from input and puts the player at the captured position shifted by
 * them. Update mirrors isClimbing onto the controller, and leaving the trigger stops climbing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class MS_Ladder : MonoBehaviour
{
    public float ledgeRot;
    public bool isClimbing;
    public float climbSpeed = 2.0f;
    public float sideClimbSpeed = 1.0f;
    public float hangOffsetX;
    public float hangOffsetY;
    public float hangOffsetZ;            //This is used for the player to hang off the ledge
    public Transform ledgeTransform;                //The ledge transform
    public Transform playerTransform;
    public Vector3 capturedPosition;          //The position of the player when you were hanging
    public FirstPersonController controller;
    public bool isAble;
    public LayerMask layerMask;
    public float movX;
    public float movZ;

    // Use this for initialization
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ladder")
        {
            ledgeTransform = other.transform;
            isAble = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Ladder")
        {
            StopClimbing();
            isAble = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isAble)
        {
            Vector3 fwd = transform.TransformDirection(Vector3.forward);

            RaycastHit hit;
            // Only colliders in layerMask within 100 units are tested, and the hit must be the
            // ladder stored on trigger entry, so another ladder in view starts nothing.
            if (Physics.Raycast(transform.position, fwd, out hit, 100, layerMask))
            {
                if (hit.transform.gameObject == ledgeTransform.gameObject)
                {
                    StartClimbing();
                }
            }
        }


        // This runs every frame, even with no ladder near, so controller must always be assigned.
        if(isClimbing)
        {  
            controller.isClimbing = true;
        }
        else
        {
            controller.isClimbing = false;
        }

        if (isClimbing )            //If isClimbing==true, we need to figure out the right offset to hang off the ledge.
        {
            InClimbing();
        }

    }

    public void StartClimbing()
    {
        hangOffsetX = 0;
        hangOffsetZ = 0;
        isClimbing = true;
        capturedPosition.x = playerTransform.position.x;        //Capture the position of the transform
        capturedPosition.y = playerTransform.position.y;
        capturedPosition.z = playerTransform.position.z;
        hangOffsetX = 0;
        hangOffsetY = 0;
        hangOffsetZ = 0;


      
    }


    public void InClimbing()
    {
        // Yaw of the ladder in the world, in degrees; movX and movZ are its sine and cosine, since
        // sin(90° - a) equals cos a. Example: at 0° movX is 0 and movZ is 1, so Horizontal input
        // changes only hangOffsetX and the player slides along world x, along the ladder.
        ledgeRot = ledgeTransform.rotation.eulerAngles.y;
        movX = Mathf.Sin(Mathf.Deg2Rad * ledgeRot);
        movZ = Mathf.Sin(Mathf.Deg2Rad * (90f - ledgeRot));

        if (Input.GetAxis("Horizontal") < 0)
        {
            hangOffsetX -= movZ * sideClimbSpeed * Time.deltaTime;
            hangOffsetZ += movX * sideClimbSpeed * Time.deltaTime;
        }
        if (Input.GetAxis("Horizontal") > 0)                           //hangOffset refers to the offset I'm using for the position of the player when it's hanging
        {
            hangOffsetX += movZ * sideClimbSpeed * Time.deltaTime;
            hangOffsetZ -= movX * sideClimbSpeed * Time.deltaTime;
        }

         if (Input.GetAxis("Vertical") > 0)                           //hangOffset refers to the offset I'm using for the position of the player when it's hanging
        {   hangOffsetY += climbSpeed * Time.deltaTime;
        }
        if (Input.GetAxis("Vertical") < 0)
        {
            hangOffsetY -= climbSpeed * Time.deltaTime;
        }
        // The offsets are subtracted on x and z and added on y, always from the captured point
        // rather than from last frame's position.
        Vector3 v = new Vector3(capturedPosition.x, capturedPosition.y, capturedPosition.z);
        v.y = capturedPosition.y + hangOffsetY;
        v.x = capturedPosition.x - hangOffsetX;
        v.z = capturedPosition.z - hangOffsetZ;
        playerTransform.position = v;
    }


    public void StopClimbing()
    {
        isClimbing = false;
    }
}
