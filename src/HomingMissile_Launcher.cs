/*
 * Each frame the missile moves toward its target by at most speed × deltaTime. Once it is within
 * 0.01 units, it raises RocketFired a single time, passing the target and itself. The missile does
 * not destroy itself; a subscriber calls DestroyGameobject. If the target is unset or destroyed,
 * Update returns at once and the missile stays where it is.
 */
using UnityEngine;

/// <summary>
/// A missile that flies to its target and reports the hit once.
/// </summary>
public class HomingMissile_Launcher : MonoBehaviour
{
    public GameObject target;
    public float speed = 50;
    bool arrived;

    public delegate void Fired(GameObject enemy, HomingMissile_Launcher missile);
    public static event Fired RocketFired;

    void Update()
    {
        if (arrived || !target)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target.transform.position) < 0.01f)
        {
            arrived = true;
            if (RocketFired != null)
            {
                RocketFired(target, this);
            }
        }
    }

    public void DestroyGameobject()
    {
        Destroy(gameObject);
    }
}
