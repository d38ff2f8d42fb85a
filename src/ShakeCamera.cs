using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the camera's local position by up to shakeIntensity for 0.3 s, then puts it back.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public float shakeIntensity;
    float shakeDuration = 0.3f;
    public bool isShakeRunning;

    public void DoShake()
    {
        if (!isShakeRunning)
        {
            StartCoroutine(Shake());
        }
    }

    IEnumerator Shake()
    {
        isShakeRunning = true;
        Vector3 rest = transform.localPosition;
        for (float t = 0; t < shakeDuration; t += Time.deltaTime)
        {
            transform.localPosition = rest + new Vector3(Random.Range(-shakeIntensity, shakeIntensity), Random.Range(-shakeIntensity, shakeIntensity), 0);
            yield return null;
        }
        transform.localPosition = rest;
        isShakeRunning = false;
    }
}
