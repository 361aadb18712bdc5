/*
 * Sets isLadderClimbing on the FirstPersonController of the object named PlayerController while a
 * Player-tagged collider stays in this trigger, and clears it on exit. The lookup runs two seconds
 * after Start, so contacts before then change nothing.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class Ladder : MonoBehaviour
{
    public FirstPersonController player;
    bool firstUpdate = true;

    private void Start()
    {
        firstUpdate = true;
        Invoke("najdi",2);
    }

    void najdi()
    {
        player = GameObject.Find("PlayerController").GetComponent<FirstPersonController>();
    }

    private void Update()
    {
        if (firstUpdate)
        {
            firstUpdate = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && player != null)
        {
            player.isLadderClimbing = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && player != null)
        {
            player.isLadderClimbing = false;
        }
    }
}
