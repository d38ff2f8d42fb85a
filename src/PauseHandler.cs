/*
 * Handles the pause menu buttons, each of which first sets Time.timeScale back to 1. Resume shows
 * the jet map again, closes the menu and raises ShowGameControls. Home and Restart both raise
 * OnRestartPressed; Restart also sets GameConstants.PlayLevel to true first.
 */
using UnityEngine;

public class PauseHandler : MonoBehaviour
{
    public GameObject jetmap;
    public delegate void RestartButtonPressed();
    public static event RestartButtonPressed OnRestartPressed;

    public void ResumeClicked()
    {
        Time.timeScale = 1;
        jetmap.SetActive(true);
        SoundManager.instance.PlayButtonClickSound();
        gameObject.SetActive(false);

        // Listeners receive this menu object as the dialogue reference.
        if (ShowGameControls != null)
        {
            ShowGameControls(this.gameObject);
        }
    }

    public void HomeClicked()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();
        if (OnRestartPressed != null)
        {
            OnRestartPressed();
        }
    }
    public void RestartClicked()
    {
        GameConstants.PlayLevel = true;
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();
        if (OnRestartPressed != null)
        {
            OnRestartPressed();
        }
    }

    public delegate void ShowControls(GameObject dialogueReference);
    public static event ShowControls ShowGameControls;
}
