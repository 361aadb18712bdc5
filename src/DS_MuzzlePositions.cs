using System.Collections.Generic;
using UnityEngine;

public class DS_MuzzlePositions : MonoBehaviour
{

    public List<GameObject> muzzlePositions;

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
