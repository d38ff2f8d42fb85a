/*
 * A click picks the "Enemy"-tagged object nearest to launchPoint, copies the missile template at
 * launchPoint with its rotation, and sets the copy's target to that enemy. It then starts the
 * reload. Clicks during a reload, or with no enemy present, do nothing.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Rocket launcher. Each shot sends a homing missile at the nearest enemy; the rocket button is
/// hidden until reloadTime has passed.
/// </summary>
public class LauncherMechanics_Handler : MonoBehaviour
{
    public GameObject missile;
    public Transform launchPoint;
    public float reloadTime = 3;
    bool reloading;

    public delegate void RocketButton(bool show);
    public static event RocketButton SetRocketButton;

    public void rocketLauncher_Clicked()
    {
        GameObject target = NearestEnemy();
        if (reloading || target == null)
        {
            return;
        }
        GameObject rocket = Instantiate(missile, launchPoint.position, launchPoint.rotation);
        rocket.GetComponent<HomingMissile_Launcher>().target = target;
        StartCoroutine(Reload());
    }

    GameObject NearestEnemy()
    {
        GameObject nearest = null;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            // A strictly smaller distance is needed to replace the current pick, so among equally
            // near enemies the first one found is kept.
            if (nearest == null || Vector3.Distance(enemy.transform.position, launchPoint.position) < Vector3.Distance(nearest.transform.position, launchPoint.position))
            {
                nearest = enemy;
            }
        }
        return nearest;
    }

    /// <summary>
    /// The flag is set before the wait, so clicks made during the wait are refused. WaitForSeconds
    /// uses scaled time, so while a dialogue holds Time.timeScale at 0 the reload does not finish
    /// and the button stays hidden.
    /// </summary>
    IEnumerator Reload()
    {
        reloading = true;
        if (SetRocketButton != null)
        {
            SetRocketButton(false);
        }
        yield return new WaitForSeconds(reloadTime);
        reloading = false;
        if (SetRocketButton != null)
        {
            SetRocketButton(true);
        }
    }
}
