/*
 * Gives an AI character a timed melee strike: a timer re-arms inAttack every attackSpeed seconds.
 * While armed, touching a Shield-tagged collider cancels the strike. A Player- or Animal-tagged
 * collider with DS_DamageReceiver instead takes the character's damage and damage type, which also
 * disarms it.
 */
using UnityEngine;

public class DS_CharacterMeleeAttack : MonoBehaviour
{

    public Animator animator;
    public bool inAttack;
    public AI_Character character;
    public float attackSpeed;

    float timer;
    bool setToFalse;
    bool delayBool;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Two-step reset: a hit sets setToFalse, the next Update turns it into delayBool, and the
        // Update after that clears "attack", so the animator sees it for at least two frames.
        if (delayBool)
        {
            animator.SetBool("attack", false);
            delayBool = false;
        }
        if (setToFalse)
        {
            delayBool = true;
            setToFalse = false;
        }
        timer += Time.deltaTime;
        if (timer >= attackSpeed)
        {
            inAttack = true;
            timer = 0f;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (inAttack)
        {
            if (other.tag == "Shield")
            {
                StopAttackShield();
            }
            else if (other.tag == "Player" || other.tag == "Animal")
            {
                if (other.GetComponent<DS_DamageReceiver>() != null)
                {
                    animator.SetBool("attack", true);
                    setToFalse = true;
                    other.GetComponent<DS_DamageReceiver>().GetEnemyHit(character.damage, character.damageType);
                    SuccessfulAttackEnd();
                }
            }
        }
    }
    public void StopAttackShield()
    {
        inAttack = false;
    }
    public void SuccessfulAttackEnd()
    {
        inAttack = false;
    }
}
