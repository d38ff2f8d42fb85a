using UnityEngine;

/// <summary>
/// Declared for GamePlayManager's subscriptions; this level's script is not part of this code.
/// </summary>
public class TriosLevelHandler : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    public delegate void PickingUpPosition(Transform pickPoint);
    public static event PickingUpPosition SetPickUpPosition;
}
