/*
 * Component with empty Start and Update; attaching it adds no behaviour.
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
