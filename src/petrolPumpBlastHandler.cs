using UnityEngine;

/// <summary>
/// Declared for GamePlayManager's subscription; this level's script is not part of this code.
/// </summary>
public class petrolPumpBlastHandler : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;
}
