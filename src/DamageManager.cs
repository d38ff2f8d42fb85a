using UnityEngine;

/// <summary>
/// The jet's hit points.
/// </summary>
public class DamageManager : MonoBehaviour
{
    public int HP = 100;
}
