using UnityEngine;

/// <summary>
/// Level complete and level fail dialogues. Next moves on to the following level; both buttons
/// restore normal speed before reporting.
/// </summary>
public class LevelEndHandler : MonoBehaviour
{
    public delegate void LevelEndButtonPressed();
    public static event LevelEndButtonPressed OnNextPressed;
    public static event LevelEndButtonPressed OnRestartPressed;

    public void NextClicked()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();
        GameConstants.currentLevel++;
        if (OnNextPressed != null)
        {
            OnNextPressed();
        }
    }

    public void RestartClicked()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlayButtonClickSound();
        if (OnRestartPressed != null)
        {
            OnRestartPressed();
        }
    }
}
