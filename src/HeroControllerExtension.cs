/*
 * Damage and healing each clamp health to the 0 to 100 range and then report it as a fraction
 * through NormalizedHealthLeft. For example, 35 damage from 100 reports 0.65. Damage taken at 0 is
 * ignored, so a death is reported once; AddHealth has no such check and can raise health from 0.
 * Landing and pick-up calls only forward to their events.
 */
using UnityEngine;

/// <summary>
/// The robot's health (0 to 100, reported normalized) and weapons, and the events of its landing
/// and pick-up.
/// </summary>
public class HeroControllerExtension : MonoBehaviour
{
    public float health = 100;
    public GameObject weaponary;

    public delegate void HealthLeft(float normalizedHealth);
    public static event HealthLeft NormalizedHealthLeft;

    public delegate void RobotEvent();
    public static event RobotEvent HasPickedUpPerson;
    public static event RobotEvent OnLandingEffect;

    public void ApplyDamage(float damage)
    {
        if (health <= 0)
        {
            return;
        }
        // For example, 50 damage at a health of 20 leaves -30, which is clamped to 0 and reported
        // as 0.
        health -= damage;
        if (health < 0)
        {
            health = 0;
        }
        ReportHealth();
    }

    public void AddHealth(float amount)
    {
        health += amount;
        if (health > 100)
        {
            health = 100;
        }
        ReportHealth();
    }

    void ReportHealth()
    {
        if (NormalizedHealthLeft != null)
        {
            NormalizedHealthLeft(health / 100);
        }
    }

    public void ShowWeaponary()
    {
        weaponary.SetActive(true);
    }

    public void Landed()
    {
        if (OnLandingEffect != null)
        {
            OnLandingEffect();
        }
    }

    public void PickedUpPerson()
    {
        if (HasPickedUpPerson != null)
        {
            HasPickedUpPerson();
        }
    }
}
