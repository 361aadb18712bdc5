/*
 * Holds a list of item storages assigned in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class IS_SaveLoadSystem : MonoBehaviour {
    public List<IS_ItemsStorage> storages;

    void Start(){

    }

    void Update(){

    }


}
