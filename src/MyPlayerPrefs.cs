/*
 * Holds PlayerPrefs key names as static strings, so every reader and writer of a saved value uses
 * the same key.
 */
using UnityEngine;

public class MyPlayerPrefs : MonoBehaviour {
    public static string musicValue = "musicValue";
    public static string fxValue = "fxValue";
    /// <summary>
    /// LevelSelectionScript reads this value and unlocks card i when i is at most the value; the
    /// unlock-all purchase sets it to TotalLevels.
    /// </summary>
    public static string LevelsUnlocked = "LevelsUnlocked";
    public static string isRocketLauncherPurchased = "isRocketLauncherPurchased";
    public static string removeAds = "removeAds";
    public static string showTutorial = "showTutorial";
    public static string coins = "coins";
    public static string doubleTime = "doubleTime";
    public static string doubleStamina = "doubleStamina";
    public static string doubleHealth = "doubleHealth";
    public static string RobotSelectionFirstTime = "RobotSelectionFirstTime";
    public static string playingForTheFirstTime = "playingForTheFirstTime";
    public static string robot1 = "robot1";
    public static string robot2 = "robot2";
    public static string robot3 = "robot3";
    public static string robot4 = "robot4";
}
