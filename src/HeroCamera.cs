using UnityEngine;

/// <summary>
/// The robot's camera limits, set by GamePlayManager.SetYAxis.
/// </summary>
public class HeroCamera : MonoBehaviour
{
    public float minAngleY, maxAngleY;
}
