/*
 * Plays a scripted accident. Awake hides the traffic car. PersonHit waits walkingDelay, moves the
 * person along its spline, and after hitDelay stops it with the ouch sound, the Stumble animation
 * and the wheel animations halted. Six seconds later it swaps the cut-scene objects for the pickup
 * spot and the injured person, raises ShowLevelObjective and shows the traffic car again.
 */
using System.Collections;
using UnityEngine;
using SWS;

public class PersonHitHandler : MonoBehaviour
{
    public GameObject walkingPerson;
    
    public GameObject pickingSpot;
    public GameObject cutSceneCam;
    public Animation[] wheelAnims;

    public float hitDelay;
    public float walkingDelay;
    Animator walk;

    splineMove walkingPersonMovement;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
    public GameObject realInjuredPerson;

    public GameObject trafficCar;
    void Awake()
    {
        trafficCar.SetActive(false);
    }

    void Start()
    {
        // walkingPerson must carry both a splineMove and an Animator.
        walkingPersonMovement = walkingPerson.GetComponent<splineMove>();
        walk = walkingPerson.GetComponent<Animator>();
        StartCoroutine(PersonHit());
    }

    IEnumerator PersonHit()
    {
        yield return new WaitForSeconds(walkingDelay);
        walkingPersonMovement.StartMove();
        yield return new WaitForSeconds(hitDelay);

        walkingPersonMovement.Stop();
        SoundManager.instance.PlayOuchSound();
        walk.SetBool("Stumble", true);

        for (int i = 0; i < wheelAnims.Length; i++)
        {
            wheelAnims[i].Stop();
        }

        // A fixed 6 s pause, independent of hitDelay, before the cut-scene camera is turned off.
        yield return new WaitForSeconds(6);
        cutSceneCam.SetActive(false);
        pickingSpot.SetActive(true);
        realInjuredPerson.SetActive(true);
        walkingPerson.SetActive(false);
        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }

        trafficCar.SetActive(true);
    }
}
