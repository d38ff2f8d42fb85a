/// <summary>
/// State shared across scenes. Levels 0 to TotalLevels are the regular levels; higher numbers are
/// robot battle levels.
/// </summary>
public static class GameConstants
{
    public enum ReasonOfFailure { TimeOut }

    public const int TotalLevels = 16;
    public static int currentLevel;
    public static int currentRobot;
    public static bool isShowingWarning;
    public static bool isWatchVideoLevel;
    public static bool PlayLevel;
    public static int reasonOfFailure;
}
