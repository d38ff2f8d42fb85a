/*
 * Keeps one sound player that other scripts, such as LevelEndHandler, reach through the static
 * instance that Awake fills. The music, spark, robot-off, beep and mini-gun sounds are switched
 * through Set with a bool; the click, ouch and dialogue-box sounds can only be started.
 */
using UnityEngine;

/// <summary>
/// One AudioSource per sound. The bool methods play or stop their sound; turning on a sound that
/// already plays leaves it playing.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Stays null until a SoundManager has woken, so calls made before then throw.
    /// </summary>
    public static SoundManager instance;

    public AudioSource gpMusic, mainMenuMusic, selectionScreenMusic, sparkSound, robotOffSound, warningBeepSound,
        miniGunFiredSound, buttonClickSound, ouchSound, dialogueBoxSound;

    void Awake()
    {
        instance = this;
    }

    void Set(AudioSource sound, bool play)
    {
        if (!play)
        {
            sound.Stop();
        }
        else if (!sound.isPlaying)
        {
            sound.Play();
        }
    }

    public void SetGp(bool play) { Set(gpMusic, play); }
    public void SetMainMenuMusic(bool play) { Set(mainMenuMusic, play); }
    public void SetSelectionScreenMusic(bool play) { Set(selectionScreenMusic, play); }
    public void PlaySparkSound(bool play) { Set(sparkSound, play); }
    public void PlayRobotOffSound(bool play) { Set(robotOffSound, play); }
    public void PlayWarningBeepSound(bool play) { Set(warningBeepSound, play); }
    public void SetMiniGunFiredSound(bool play) { Set(miniGunFiredSound, play); }
    /// <summary>
    /// No isPlaying check here: a second click restarts the sound.
    /// </summary>
    public void PlayButtonClickSound() { buttonClickSound.Play(); }
    public void PlayOuchSound() { ouchSound.Play(); }
    public void PlayDialogueBoxSound() { dialogueBoxSound.Play(); }
}
