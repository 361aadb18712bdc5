using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class IS_VodaPisek : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip eatingSound2;
    public AudioClip rev;

    public DS_Player player;
    public FirstPersonController playerController;

    // Use this for initialization
    void Start()
    {
        Invoke ("playerSearch", 0.5f);
    }

    void playerSearch ()                                                        // hledani objektu scetlost
    {
        player = GameObject.FindGameObjectWithTag ("Player").GetComponent<DS_Player>();

        if (this.tag == "pisek")
        {
            playerController = GameObject.FindGameObjectWithTag ("Player").GetComponent <FirstPersonController>();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (player == null)
            {
                playerSearch ();
            }

            if (this.tag == "voda")
            {
                player.hydration += 50f;                                                // v duchu programu pitná voda

                audioSource.clip = eatingSound2;
                audioSource.Play ();
            }

            if (this.tag == "pisek")
            {
                Invoke ("PisekSpomaleni", 1.5f);                                        // po 1.5s se zacne invoke fukce pisekSpomaleni
                InvokeRepeating ("Pisekdamage", 2.5f,1f);                                // po 2.5s zační cykly damage pisku a postupně se bude opakovat po 1s
            }
        } 
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if (playerController != null)
            {
                playerController.m_WalkSpeed = 4f;
                playerController.m_RunSpeed = 10f;                                              // navrácení rychlosti
            }
            CancelInvoke ("Pisekdamage");
            CancelInvoke ("PisekSpomaleni");                                                   // vsechny cyklicke funkce jsou zastaveny
        }
    }

    void PisekSpomaleni ()                                                                 // invoke a fce pisek zpomaluje rychlost
    {
        playerController.m_WalkSpeed = 1f;
        playerController.m_RunSpeed = 3f;                                                  // snizeni rychlosti
    }

    void Pisekdamage ()
    {
        player.health -= 5f;                                                            // cyklicsky damage
        audioSource.clip = rev;
        audioSource.Play ();
    }

}
