using UnityEngine;

/// <summary>
/// Declared for GamePlayManager's subscriptions; the tutorial's script is not part of this code.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
    public delegate void TutorialEvent();
    public static event TutorialEvent LevelCompleteHandler;
    public static event TutorialEvent DisableJoyStick;
}
