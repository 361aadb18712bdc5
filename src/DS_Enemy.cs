/*
 * Passes every amount given to ChacterTakeDamage on to the linked character's health.
 */
using UnityEngine;

public class DS_Enemy : DS_DamageReceiver
{

    public AI_Character character;
    public float damage = 10f;

    void Awake()
    {
        
    }

    public override void ChacterTakeDamage(float damage)
    {
        character.health -= damage;
    }
}
