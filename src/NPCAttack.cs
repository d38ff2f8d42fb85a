using System.Collections;
using UnityEngine;

/// <summary>
/// An enemy's attack: every delay seconds, while the target is active and within range, it takes
/// damage from the player's health.
/// </summary>
public class NPCAttack : MonoBehaviour
{
    public Transform target;
    public float range = 20, damage = 5, delay = 1;

    public delegate void PlayerHealth(float damage);
    public static event PlayerHealth ConsumePlayerHealth;

    void OnEnable()
    {
        StartCoroutine(Attack());
    }

    IEnumerator Attack()
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);
            if (target.gameObject.activeInHierarchy && Vector3.Distance(transform.position, target.position) <= range && ConsumePlayerHealth != null)
            {
                ConsumePlayerHealth(damage);
            }
        }
    }
}
