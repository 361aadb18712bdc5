using UnityEngine;
using System.Collections.Generic;

public class IS_AIsFinder : MonoBehaviour {
    public List<AI_Character> characters;

    public void FindAll(){

        characters.Clear();

        GameObject[] tagsAI = GameObject.FindGameObjectsWithTag ("AI");

                foreach (GameObject oneTag in tagsAI) {
                    //Adding all of the AI characters to the list.
                    if(oneTag.GetComponent<AI_Character>() != null){
                        characters.Add(oneTag.GetComponent<AI_Character>());
                    }
        }


    }
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
}
