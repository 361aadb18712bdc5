using UnityEngine;
using System.Collections.Generic;

public class BS_BuildablesDatabase : MonoBehaviour {

    public List<GameObject> prefabsReal; //Index is the buildableID (the item's whichUnique).
}
