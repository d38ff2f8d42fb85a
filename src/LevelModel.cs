/*
 * Holds the per-level data set in the Inspector. LevelHandler reads its flags, points and counts,
 * and changes currentParking as parking objects are enabled.
 */
using SWS;
using UnityEngine;

public class LevelModel : MonoBehaviour
{
    public bool isShootingLevel;
    public bool isRescueLevel;
    public string objectiveText;
    public Transform startPosition;
    public Transform pickingPosition;
    public int criminalCount;

    public int totalStunts;
    public bool isDualLevel;
    public bool isStuntLevel;
    public bool isBikeLevel;
    public bool isCarLevel;
    public bool isMixedLevel;
    public bool isStuntsCleared;

    /// <summary>
    /// Shared index into _parkingObjects and _parkingPoints; only LevelHandler.EnableParkingObject
    /// advances it.
    /// </summary>
    public int currentParking;
    public Transform[] _parkingObjects;
    public Transform[] _parkingPoints;
    public int totalParkings;

    public int startingPlayer;

    public Transform _stunts;
    public Transform _plane;
    public Transform[] _levelPlayers;
    public Transform[] _levelPlayersCam;
    public Transform[] _levelPlayersControls;

    /// <summary>
    /// Paused and resumed by LevelHandler.EnableSplineMove.
    /// </summary>
    public splineMove _splineMove;
}
