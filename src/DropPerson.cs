using UnityEngine;

/// <summary>
/// Declared for GamePlayManager's subscription; the drop-off script is not part of this code.
/// </summary>
public class DropPerson : MonoBehaviour
{
    public delegate void DropingPosition();
    public static event DropingPosition OnDropingPosition;
}
