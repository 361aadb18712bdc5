/*
 * Marks a trigger as a ledge: MS_LedgeGrab grabs only triggers that carry this component. Its
 * Start and Update are empty.
 */
using UnityEngine;

public class MS_Ledge : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
