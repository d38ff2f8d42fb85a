/*
 * Loads the level whose child index equals GameConstants.currentLevel and broadcasts its settings
 * through static events, so listeners elsewhere can set themselves up for that level. OnEnable
 * copies the level's flags, start point and objective text, then starts three timed paths. The
 * objective text is raised through a zero-delay Invoke. SetGame runs through StartGamePlay(0): it
 * activates the level objects and then raises the start position. After two seconds AddDelay
 * raises the level type and then the pickup point or enemy count. An event with no subscriber is
 * skipped. The parking and spline methods are called later from outside and act on the same
 * levelModel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelHandler : MonoBehaviour
{
    /// <summary>
    /// Overwritten in OnEnable and again in SetGame with the child at currentLevel, so any value
    /// assigned in the Inspector is replaced.
    /// </summary>
    public LevelModel levelModel;
    public LevelModel robotBattleLevelModel;

    int currentLevel;
    bool isShootingLevel;
    bool isRescueLevel;
    bool isDualLevel;
    string objectiveText;

    Transform startPosition;
    Transform pickUpPosition;
    public delegate void LevelType(int type);
    public static event LevelType SetLevelType;

    public delegate void LevelObjectiveText(string text);
    public static event LevelObjectiveText SetLevelObjectiveText;

    public delegate void RobotWeapons();
    public static event RobotWeapons ShowWeaponary;

    public delegate void StartPosition(Transform startPoint);
    public static event StartPosition SetStartPosition;

    public delegate void PickingUpPosition(Transform pickPoint);
    public static event PickingUpPosition SetPickUpPosition;

    public delegate void EnemiesToKill(int enemyToKill);
    public static event EnemiesToKill SetEnemiesToKill;

    /// <summary>
    /// Copied from levelModel.criminalCount in SetPickingPosition, only for shooting or dual
    /// levels.
    /// </summary>
    int criminalsToKill;

    void OnEnable()
    {
        currentLevel = GameConstants.currentLevel;
        // This branch only logs. A level above TotalLevels still loads the child at that index,
        // but AddDelay later skips the pickup and enemy setup for it.
        if (currentLevel > GameConstants.TotalLevels)
        {
            Debug.Log("PlayingWarRobots");
        }
        // Level N must be child N of this transform, so the child count must be greater than
        // currentLevel.
        levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
        startPosition = levelModel.startPosition;
        isShootingLevel = levelModel.isShootingLevel;
        isRescueLevel = levelModel.isRescueLevel;
        isDualLevel = levelModel.isDualLevel;
        objectiveText = levelModel.objectiveText;

        StartCoroutine(AddDelay());
        Invoke("SetObjectiveText", 0);
        StartCoroutine(StartGamePlay(0));
    }

    IEnumerator StartGamePlay(float time) {
        yield return new WaitForSeconds(time);
        StartCoroutine(SetGame());
    }

    IEnumerator AddDelay()
    {

        yield return new WaitForSeconds(2);

        // Each flag is checked separately, so a level with several flags set raises SetLevelType
        // once per flag, in the order 1 (shooting), 2 (rescue), 3 (dual).
        if (SetLevelType != null)
        {
            if (isShootingLevel)
            {
                SetLevelType(1);
            }

            if (isRescueLevel)
            {
                SetLevelType(2);
            }

            if (isDualLevel)
            {
                SetLevelType(3);
            }
        }

        if (GameConstants.currentLevel <= GameConstants.TotalLevels)
        {
            SetPickingPosition();
        }
    }

    /// <summary>
    /// Rescue takes priority. A rescue level publishes only its pickup point. A dual level
    /// publishes the pickup point and then the enemy count. A shooting level publishes only the
    /// enemy count.
    /// </summary>
    void SetPickingPosition()
    {
        
            if (isRescueLevel)
            {
                pickUpPosition = levelModel.pickingPosition;

                if (SetPickUpPosition != null)
                {
                    SetPickUpPosition(pickUpPosition);
                }
            }
            else if (isShootingLevel || isDualLevel)
            {
                criminalsToKill = levelModel.criminalCount;

                if (isDualLevel)
                {
                    pickUpPosition = levelModel.pickingPosition;

                    if (SetPickUpPosition != null)
                    {
                        SetPickUpPosition(pickUpPosition);
                    }
                }

                if (SetEnemiesToKill != null)
                {
                    SetEnemiesToKill(criminalsToKill);
                }
            }
        
    }

    /// <summary>
    /// Shows the weapons for shooting or dual levels, re-fetches the same child, activates it and
    /// its plane, and for stunt levels also activates the stunts. The start position is raised
    /// last, through spawn.
    /// </summary>
    IEnumerator SetGame()
    {
        Debug.Log("SetGame");
        yield return new WaitForSeconds(0);

        if (isShootingLevel || isDualLevel)
        {
            if (ShowWeaponary != null)
            {
                ShowWeaponary();
            }
        }
        levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
        levelModel.gameObject.SetActive(true);
        levelModel._plane.gameObject.SetActive(true);

        if (levelModel.isStuntLevel)
        {
            levelModel._stunts.gameObject.SetActive(true);
        }

        StartCoroutine("spawn");
    }

    public void SetObjectiveText()
    {
        if (SetLevelObjectiveText != null)
        {
            SetLevelObjectiveText(objectiveText);
        }
    }

    void SpawnAtStartPosition()
    {
        if (SetStartPosition != null)
        {
            SetStartPosition(startPosition);
        }
    }

    IEnumerator spawn()
    {
        yield return new WaitForSeconds(0);
        SpawnAtStartPosition();
    }

    /// <summary>
    /// Shows or hides the current parking object and then advances currentParking. The next
    /// EnableParkingPoint call therefore targets the next index, which must stay below the length
    /// of both arrays.
    /// </summary>
    public void EnableParkingObject(bool status)
    {
        levelModel._parkingObjects[levelModel.currentParking].gameObject.SetActive(status);
        levelModel.currentParking++;
    }

    /// <summary>
    /// Uses currentParking without advancing it.
    /// </summary>
    public void EnableParkingPoint(bool status)
    {
        levelModel._parkingPoints[levelModel.currentParking].gameObject.SetActive(status);
    }

    /// <summary>
    /// true calls Pause with an argument of 5 on the level's splineMove; false resumes it.
    /// </summary>
    public void EnableSplineMove(bool status)
    {
        if (status)
        {
            levelModel._splineMove.Pause(5);
        }
        else {
            levelModel._splineMove.Resume();
        }
    }
}
