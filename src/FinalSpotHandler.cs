using UnityEngine;

/// <summary>
/// Drop-off spot of a rescue. The first Player contact completes the level, once.
/// </summary>
public class FinalSpotHandler : MonoBehaviour
{
    public delegate void LevelComplete();
    public static event LevelComplete LevelCompleteHandler;
    bool once;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player") && !once)
        {
            once = true;
            if (LevelCompleteHandler != null)
            {
                LevelCompleteHandler();
            }
        }
    }
}
