using UnityEngine;

public class AI_Character : MonoBehaviour
{

    public float health = 100f;
    public float damage = 10f;
    public int damageType; //0 - full damage, 1 - half damage (DS_DamageReceiver.GetEnemyHit)
    public int characterID;

    bool isDead;

    // Update is called once per frame
    void Update()
    {
        if (health <= 0f && !isDead)
        {
            isDead = true;
            FindObjectOfType<GameStatistics>().zombiesKilled += 1;
            Destroy(gameObject);
        }
    }
}
