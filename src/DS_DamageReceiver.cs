/*
 * Base component for anything that takes damage: it keeps a health value, turns collision speed
 * beyond a threshold into damage, and scales AI enemy hits by their damage type. Start and Update
 * forward to the virtual IndividualStart and IndividualUpdate. Collision damage is also reported
 * through the virtual ChacterTakeDamage, so subclasses hook in without overriding the Unity
 * messages.
 */
using UnityEngine;

public class DS_DamageReceiver : MonoBehaviour {

    public float health;
    
    float collisionForceMaximumToNotTakeDamage = 5f;
    float massMaximumToNotTakeDamage = 0.1f;

    public int type;

    Rigidbody rb;

    public float fallDamageMultiplyItselfMass = 1f;
    public float fallDamageMultiply = 1f;

	// Use this for initialization
	void Start ()
    {
        rb = GetComponent<Rigidbody>();
        IndividualStart();
	}
	
	// Update is called once per frame
	void Update ()
    {

        IndividualUpdate();
	}

    public void ReceiveHit(float damage)
    {
        health -= damage;
        if (health < 0f)
        {
            health = 0f;
        }
    }

    /// <summary>
    /// A rigidbody of mass 0.1 or less causes no damage; a collider with no rigidbody uses this
    /// object's own mass instead.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.rigidbody != null)
        {
            if (other.rigidbody.mass > massMaximumToNotTakeDamage)
            {
                ApplyCollisionDamage(other.relativeVelocity, other.rigidbody.mass * fallDamageMultiply);
            }
        }
        else
        {
            ApplyCollisionDamage(other.relativeVelocity, rb.mass * fallDamageMultiplyItselfMass);
        }
    }

    void ApplyCollisionDamage(Vector3 relativeVelocity, float mass)
    {
        // Only speed above 5 counts on each axis: relative velocity (0, -12, 3) becomes (0, 7, 0),
        // so with mass 2 the damage is 7 × 2 = 14.
        relativeVelocity.x = Mathf.Abs(relativeVelocity.x) - collisionForceMaximumToNotTakeDamage;
        relativeVelocity.y = Mathf.Abs(relativeVelocity.y) - collisionForceMaximumToNotTakeDamage;
        relativeVelocity.z = Mathf.Abs(relativeVelocity.z) - collisionForceMaximumToNotTakeDamage;

        if (relativeVelocity.x < 0f) relativeVelocity.x = 0f;
        if (relativeVelocity.y < 0f) relativeVelocity.y = 0f;
        if (relativeVelocity.z < 0f) relativeVelocity.z = 0f;

        float damage = (relativeVelocity.x + relativeVelocity.y + relativeVelocity.z) * mass;

        health -= damage;

        ChacterTakeDamage(damage);
    }

    /// <summary>
    /// Type 0 applies full damage, type 1 half, and any other type none; unlike ReceiveHit, health
    /// is not clamped here.
    /// </summary>
    public void GetEnemyHit(float damage, int enemyType)
    {
        if (enemyType == 0)
        {
            health -= damage;
        }
        else if (enemyType == 1)
        {
            health -= damage/2f;
        }
    }

    public virtual void ChacterTakeDamage(float damage)
    {

    }

    public virtual void IndividualUpdate()
    {
        
    }

    public virtual void IndividualStart()
    {
        
    }
}
