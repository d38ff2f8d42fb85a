using UnityEngine;

/// <summary>
/// Robot battle level. LevelHandler publishes no enemy count above TotalLevels, so this sends the
/// size of a wave when the level starts.
/// </summary>
public class RobotBattleHandler : MonoBehaviour
{
    public int enemiesToKill;

    public delegate void EnemiesToKill(int enemyCount);
    public static event EnemiesToKill SetEnemiesToKill;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    void Start()
    {
        if (SetEnemiesToKill != null)
        {
            SetEnemiesToKill(enemiesToKill);
        }
    }
}
