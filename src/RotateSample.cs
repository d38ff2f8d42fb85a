/*
 * Rotates this object by 0.25 on x with iTween, which is a quarter turn, ping-ponging forever
 * after a 0.4 s delay.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour
{
    void Start()
    {
        iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
    }
}
