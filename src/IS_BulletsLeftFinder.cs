/*
 * Looks up the ranged handler on the object named FirstPersonCharacter and the bullet storage on
 * the object named BulletsStorage, replacing both references on each FIndAll call.
 */
using UnityEngine;

public class IS_BulletsLeftFinder : MonoBehaviour {

    public DS_BulletsStorage bulletsStorage;
    public DS_RangedHandler bulletsLoaded;

    public void FIndAll()
    {
            bulletsLoaded = GameObject.Find("FirstPersonCharacter").GetComponent<DS_RangedHandler>();
            bulletsStorage = GameObject.Find("BulletsStorage").GetComponent<DS_BulletsStorage>();





    }

    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }
}
