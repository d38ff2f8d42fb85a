/*
 * Fires the minigun while the button is held. fireButton_State sets gunStartFiring. Each
 * LateUpdate casts a line from startPosition to this object's first child. While firing, an Enemy
 * hit raises GunBulletsFired and spawns a hit particle, and the enemy stays the aim target while
 * its hitPoints are above 0; an "Envirenment" hit only spawns a particle. Update turns
 * ParentTransform toward that target. While firing, the barrel spins, the tracer and sound run,
 * shells drop every 0.1 s and the camera shakes; releasing the button stops all of these.
 */
using UnityEngine;
using System.Collections;

public class MiniGun_FireScript_Handler : MonoBehaviour {
    RaycastHit hit;
    public GameObject miniGun_FrontSideRotator, emptyShellSpawn_location, emptyshells, bulletTracer,emptyShellSpawn_locationForGun2,fireParticle;
    public float customFire_delay, barrelRotationSpeed;
    public bool firing, stopping;
    private ParticleSystem pst;
    public bool gunStartFiring;
    bool once = false;
    public Transform startPosition;
    public GameObject scanner;
    public GameObject targetLocked;
    public GameObject greenCrossHair, redCrossHair;
    public ShakeCamera cam;
    public Material playerMat;

    public delegate void BulletsFired(GameObject enemy);
    /// <summary>
    /// Raised once per LateUpdate while firing and the line hits an enemy, so the number of calls
    /// grows with the frame rate.
    /// </summary>
    public static event BulletsFired GunBulletsFired;

    public delegate void ChangeYAxis(int minY, int maxY);
    public static event ChangeYAxis SetYAxis;

    /// <summary>
    /// Chooses which shell spawn point spawnEmptyBullets uses.
    /// </summary>
    public bool gunOne;

    void Start()
    {
        pst = bulletTracer.GetComponent<ParticleSystem>();
    }
    /// <summary>
    /// Caches the hitPoints of the last enemy hit. Update stops aiming once this is 0 or below.
    /// </summary>
    float healthOfEnemy = 1;
    Color temp;
    bool isTargetLocked;
    bool onceAgain;
    Transform newTarget;
    public Transform ParentTransform;

    /// <summary>
    /// Shows the scanner for 0.5 s, then shows target-locked and sets isTargetLocked.
    /// </summary>
    IEnumerator scanTarget() {
        scanner.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        scanner.SetActive(false);
        targetLocked.SetActive(true);
        onceAgain = false;
        isTargetLocked = true;
    }
    
    void Update() {
        if (newTarget != null && healthOfEnemy > 0)
        {
            ParentTransform.LookAt(newTarget);
        }
    }

    void LateUpdate()
    {
        // This object's first child marks the far end of the firing line; Linecast reports the
        // first collider between the two points.
        if (Physics.Linecast(startPosition.position, transform.GetChild(0).position, out hit))
        {
            if (hit.transform.CompareTag("Enemy"))
            {
                if (gunStartFiring)
                {
                    ApplyDamage(hit.transform.gameObject);
                    spawnParticle(hit.transform, hit.point);
                    // The enemy must have a CharacterDamage. The value is read after
                    // GunBulletsFired, so damage a subscriber applied during that call is already
                    // included.
                    healthOfEnemy = hit.transform.gameObject.GetComponent<CharacterDamage>().hitPoints;
                    if (healthOfEnemy > 0)
                    {
                        // Aims at the enemy's first child, not at its root.
                        newTarget = hit.transform.GetChild(0);
                    }
                }
            }
            else
            {
                if (gunStartFiring && hit.transform.tag.Equals("Envirenment"))
                {
                    spawnParticle(hit.transform, hit.point);
                }
            }
        }

        Debug.DrawLine(startPosition.position, transform.GetChild(0).position, Color.red);

        if (gunStartFiring)
        {
            fireBarrel_Rotation();
            firing = true;
            stopping = false;

            // once keeps a single self-restarting shell loop running per burst.
            if (!once)
            {
                once = true;
                StartCoroutine("spawnEmptyBullets");
            }

            var em = pst.emission;
            em.enabled = true;
            SoundManager.instance.SetMiniGunFiredSound(true);

            // A new shake starts only when none is running.
            if (!cam.isShakeRunning)
            {
                cam.shakeIntensity = 0.001f;
                cam.DoShake();
            }
        }
        else if (!gunStartFiring)
        {
            // Releasing the trigger drops the aim target, stops the shell loop and resets the loop
            // guard for the next burst.
            newTarget = null;
            // Stopping by name works because the coroutine was started by name.
            StopCoroutine("spawnEmptyBullets");
            once = false;
            firing = false;
            stopping = true;
            SoundManager.instance.SetMiniGunFiredSound(false);
            miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;

            var em = pst.emission;
            em.enabled = false;
        }
    }

    /// <summary>
    /// Every 0.1 s while firing is true, spawns one shell at the chosen point and restarts itself,
    /// about ten shells per second.
    /// </summary>
    IEnumerator spawnEmptyBullets()
    {
        yield return new WaitForSeconds(0.1f);
        if (firing)
        {
            if (gunOne)
            {
                Instantiate(emptyshells, emptyShellSpawn_location.transform.position, emptyShellSpawn_location.transform.rotation);
            }
            else {

                Instantiate(emptyshells, emptyShellSpawn_locationForGun2.transform.position, emptyShellSpawn_locationForGun2.transform.rotation);
            }
            StartCoroutine("spawnEmptyBullets");
        }
    }

    public void fireButton_State(bool pressed)
    {
        if (pressed)
        {
            gunStartFiring = true;
        }
        else
            gunStartFiring = false;
    }

    void ApplyDamage(GameObject enemyObject)
    {
        if (gunStartFiring && GunBulletsFired != null)
        {
            GunBulletsFired(enemyObject);
        }
    }

    /// <summary>
    /// Scaling by deltaTime makes barrelRotationSpeed degrees per second around z.
    /// </summary>
    void fireBarrel_Rotation()
    {
        miniGun_FrontSideRotator.transform.Rotate(0, 0, barrelRotationSpeed * Time.deltaTime);
    }

    void spawnParticle(Transform obj, Vector3 pos)
    {
        // The particle takes the hit object's rotation and is destroyed after 1 s.
        GameObject particle = Instantiate(fireParticle, pos, obj.rotation);
        Destroy(particle, 1);
    }
}
