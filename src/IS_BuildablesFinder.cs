using UnityEngine;
using System.Collections.Generic;

public class IS_BuildablesFinder : MonoBehaviour {
    public List<BS_Buildable> buildables;

    public void FindAll(){

        buildables.Clear();

        GameObject[] tagsBuildables = GameObject.FindGameObjectsWithTag("Buildable");

                foreach (GameObject oneTag in tagsBuildables) {
                    //Adding all of the buildables to the list.
                    if(oneTag.GetComponent<BS_Buildable>() != null && !oneTag.GetComponent<BS_Buildable>().inBuilding){
                        buildables.Add(oneTag.GetComponent<BS_Buildable>());
                    }
        }


    }
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
}
