using System.Collections.Generic;
using UnityEngine;

public class DS_BulletsStorage : MonoBehaviour
{

    public List<int> bulletsLeft;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
