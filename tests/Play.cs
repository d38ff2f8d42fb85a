using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a test from a clean engine and game state, with the scenes registered and the log captured.
static class Play
{
    public static StringWriter log;

    public static void Fresh()
    {
        Engine.Reset();
        GameConstants.currentLevel = 0;
        GameConstants.currentRobot = 0;
        GameConstants.isShowingWarning = false;
        GameConstants.isWatchVideoLevel = false;
        GameConstants.PlayLevel = false;
        GameConstants.reasonOfFailure = -1;
        PlayerComponetsHandler.currentIndex = 0;
        Scenes.levelTime = 120;
        log = new StringWriter();
        Console.SetOut(log);
        Scenes.Register();
    }

    // GamePlay at the given level, its objective shown and, with ok, confirmed.
    public static GamePlayManager Level(int level, bool ok = true)
    {
        Fresh();
        GameConstants.currentLevel = level;
        Scenes.GamePlay();
        Engine.Run(0.1f);
        if (ok)
        {
            Scenes.game.gpUiManager.objectiveDialogue.OkButtonClicked();
        }
        return Scenes.game;
    }

    public static void Kill(GameObject enemy)
    {
        enemy.GetComponent<CharacterDamage>().ApplyDamage(100, Vector3.zero, Vector3.zero, null, true);
    }

    public static void KillAll()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) Kill(enemy);
    }
}
