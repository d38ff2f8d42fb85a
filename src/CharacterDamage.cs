using UnityEngine;

/// <summary>
/// An enemy's health. At 0 or below the enemy reports its death once and is destroyed.
/// </summary>
public class CharacterDamage : MonoBehaviour
{
    public float hitPoints = 100;
    bool dead;

    public delegate void Killed();
    public static event Killed EnemyKilled;

    public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion = false)
    {
        if (dead)
        {
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0)
        {
            dead = true;
            if (EnemyKilled != null)
            {
                EnemyKilled();
            }
            Destroy(gameObject);
        }
    }
}
