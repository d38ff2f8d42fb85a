/*
 * Plays a timed menu background sequence. After 7 s the ground car gives way to the converter.
 * After another 1.5 s the flying car and its camera take over. After another 6 s the flying car's
 * roll is zeroed and the enemy spawner appears for 3 s.
 */
using System.Collections;
using UnityEngine;

public class MainMenuLive : MonoBehaviour
{
    public GameObject groundcar,
        converter,
        groundcam,
        flyingcarcam,
        flyingcar,
        enemyspawner;

    void Start()
    {
        StartCoroutine(SceneStart());
    }

    IEnumerator SceneStart()
    {
        yield return new WaitForSeconds(7);
        groundcar.SetActive(false);
        converter.SetActive(true);
        groundcam.SetActive(false);

        yield return new WaitForSeconds(1.5f);
        converter.SetActive(false);
        flyingcar.SetActive(true);
        flyingcarcam.SetActive(true);

        yield return new WaitForSeconds(6);
        // Keeps the car's x and y euler angles and sets z to 0.
        flyingcar.transform.localRotation = Quaternion.Euler(flyingcar.transform.eulerAngles.x, flyingcar.transform.eulerAngles.y, 0);
        enemyspawner.SetActive(true);
        yield return new WaitForSeconds(3);
        enemyspawner.SetActive(false);
    }
}
