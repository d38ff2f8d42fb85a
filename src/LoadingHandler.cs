/*
 * Fades the LoadingLayer image out after Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingHandler : MonoBehaviour
{
    public Image LoadingLayer;
    public float alphaDecreaseAmount;

    void Start()
    {
        StartCoroutine(LoadIt());
    }

    IEnumerator LoadIt()
    {
        // Alpha drops by alphaDecreaseAmount every 0.05 s until it reaches 0 or below. For
        // example, 0.1 from 1 takes ten steps, about 0.5 s.
        while (LoadingLayer.color.a > 0)
        {
            Color temp = LoadingLayer.color;
            temp.a -= alphaDecreaseAmount;
            LoadingLayer.color = temp;
            yield return new WaitForSeconds(0.05f);
        }
    }
}
