/*
 * Marks a built object with its buildable ID and a building flag.
 */
using UnityEngine;

public class BS_Buildable : MonoBehaviour
{

    public int buildableID;
    public bool inBuilding;
}
