/*
 * Checks the level lifecycle: the objective dialogue that holds time at zero until confirmed, the
 * level timer and its failure, the pause dialogue's resume, home and restart buttons, and the next
 * and restart buttons of the win and fail dialogues. Tests build scenes through Play and Scenes,
 * then step simulated time with Engine.Run. Each scene load a button requests is followed by a
 * short Run before the new Scenes.game is read. A destroyed manager tests false, which is how the
 * tests tell that a load replaced the old scene.
 */
using UnityEngine;
using Xunit;

// L1-L4: level start, timer, pause, level end.
public class LevelFlowTests
{
    [Fact]
    public void L1_ObjectivePausesUntilOkThenTheLevelStarts()
    {
        // Passing false leaves the objective unconfirmed, so the frozen pre-start state can be
        // checked.
        GamePlayManager g = Play.Level(0, false);
        GpUiManager ui = g.gpUiManager;
        Assert.True(ui.objectiveDialogue.gameObject.activeSelf);
        Assert.Equal("Objective of level 0", ui.objectiveDialogue.objectiveTextField.text);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(0, 0, -2), g.myPlayer.transform.position);

        // Confirming hides the dialogue, shows the controls and restores normal time.
        ui.objectiveDialogue.OkButtonClicked();
        Assert.False(ui.objectiveDialogue.gameObject.activeSelf);
        Assert.True(ui.controls.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Play.Fresh sets Scenes.levelTime to 120, so under 119 after a 2 s run shows the timer
        // counted at least one of those seconds.
        Engine.Run(2);
        Assert.True(g._gTimer.GetRemaingSeconds() < 119);
        Assert.True(ui.weaponControls.activeSelf);
        Assert.Equal("0/2", ui.enemyBar.text);
        Assert.True(g.playerControllerExtension.weaponary.activeSelf);
        Assert.True(g.levelHandler.levelModel.gameObject.activeSelf && g.levelHandler.levelModel._plane.gameObject.activeSelf);
    }

    [Fact]
    public void L1_OkOnLevel1HidesTheSecondCommonControl()
    {
        // Play.Level confirms the objective by default, so these are the controls left after OK on
        // level 1.
        ObjectiveDialogueHandler objective = Play.Level(1).gpUiManager.objectiveDialogue;
        Assert.True(objective.commoncontrols[0].activeSelf);
        Assert.False(objective.commoncontrols[1].activeSelf);
    }

    [Fact]
    public void L2_TimerRunningOutFailsTheLevel()
    {
        Play.Fresh();
        // With no handler the reason is set all the same.
        new GameObject("Timer").AddComponent<GTimer>().StartTimer(0.05f);
        Engine.Run(0.1f);
        Assert.Equal((int)GameConstants.ReasonOfFailure.TimeOut, GameConstants.reasonOfFailure);
        // The reason is cleared so that the check below can only pass if the full level sets it
        // again.
        GameConstants.reasonOfFailure = -1;
        Scenes.levelTime = 3;
        Scenes.GamePlay();
        Engine.Run(0.1f);
        GamePlayManager g = Scenes.game;
        int reasonSeen = -1;
        // The handler records the reason at the moment the event fires, so the later check proves
        // the reason is set before TimerFinished is raised.
        g._gTimer.TimerFinished += () => reasonSeen = GameConstants.reasonOfFailure;
        g.gpUiManager.objectiveDialogue.OkButtonClicked();
        Engine.Run(0.02f);
        Assert.InRange(g._gTimer.timerImage.fillAmount, 0.99f, 1);
        // With a 3 s level, the fail dialogue is still hidden at 2.92 s and shown at 3.02 s, when
        // the fill has reached about 0.
        Engine.Run(2.9f);
        Assert.False(g.gpUiManager.levelFailDialogue.activeSelf);
        Engine.Run(0.1f);
        Assert.True(g.gpUiManager.levelFailDialogue.activeSelf);
        Assert.Equal((int)GameConstants.ReasonOfFailure.TimeOut, reasonSeen);
        Assert.InRange(g._gTimer.timerImage.fillAmount, -0.01f, 0.01f);
    }

    [Fact]
    public void L2_SkipTimerEndsItNextFrameAndVideoTimeOnlyReplacesBelow30s()
    {
        GTimer timer = Play.Level(0)._gTimer;
        // With 119 to 120 s left, the video reward does not change the time.
        timer.ResetTimerAfterWatchingVideo(50);
        Assert.InRange(timer.GetRemaingSeconds(), 119, 120);
        // Skipping drops the time at once, so the reward now sets it to 50. The failure waits for
        // a frame, so the reward still saves the level; the second skip, followed by a frame,
        // fails it.
        timer.SkipTimer();
        timer.ResetTimerAfterWatchingVideo(50);
        Assert.Equal(50, timer.GetRemaingSeconds());
        Engine.Run(0.02f);
        Assert.False(Scenes.game.gpUiManager.levelFailDialogue.activeSelf);
        timer.SkipTimer();
        Engine.Run(0.02f);
        Assert.True(Scenes.game.gpUiManager.levelFailDialogue.activeSelf);
    }

    [Fact]
    public void L3_PauseResumeHomeAndRestart()
    {
        GamePlayManager g = Play.Level(0);
        GpUiManager ui = g.gpUiManager;
        // Pausing hides the controls and freezes time. Resume undoes both and shows the jet map.
        ui.SetGamePaused(true);
        Assert.True(ui.pauseDialogue.gameObject.activeSelf);
        Assert.False(ui.controls.activeSelf);
        Assert.Equal(0, Time.timeScale);
        ui.pauseDialogue.ResumeClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui.pauseDialogue.jetmap.activeSelf);
        Assert.False(ui.pauseDialogue.gameObject.activeSelf);
        Assert.True(ui.controls.activeSelf);

        ui.SetGamePaused(true);
        // Home shows the loading overlay. One step later the old manager is destroyed, and the new
        // scene has PlayLevel false.
        ui.pauseDialogue.HomeClicked();
        Assert.True(ui.loading.activeSelf);
        Engine.Run(0.02f);
        Assert.False(g);
        Assert.True(Scenes.game);
        Assert.False(GameConstants.PlayLevel);

        g = Scenes.game;
        // Restart, pressed from the new scene's pause dialogue, replaces it again with PlayLevel
        // true.
        g.gpUiManager.pauseDialogue.RestartClicked();
        Engine.Run(0.02f);
        Assert.False(g);
        Assert.True(GameConstants.PlayLevel);
    }

    [Fact]
    public void L4_WinningUnlocksTheNextLevelThenNextAndRestartLoadIt()
    {
        GamePlayManager g = Play.Level(0);
        Engine.Run(2);
        // Winning level 0 shows the completion dialogue within 1.6 s and unlocks one level.
        Play.KillAll();
        Engine.Run(1.6f);
        Assert.True(g.gpUiManager.levelCompleteDialogue.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));

        // Next restores time at once. After a load step, level 1 is current and is a rescue level.
        g.gpUiManager.levelCompleteDialogue.GetComponent<LevelEndHandler>().NextClicked();
        Assert.Equal(1, Time.timeScale);
        Engine.Run(0.1f);
        Assert.Equal(1, GameConstants.currentLevel);
        Assert.True(Scenes.game.levelHandler.levelModel.isRescueLevel);

        // Time is frozen first, so the following check proves that Restart resets it to 1. Restart
        // keeps the current level.
        Time.timeScale = 0;
        Scenes.game.gpUiManager.levelFailDialogue.GetComponent<LevelEndHandler>().RestartClicked();
        Assert.Equal(1, Time.timeScale);
        Engine.Run(0.1f);
        Assert.Equal(1, GameConstants.currentLevel);
        Assert.Equal("Objective of level 1", Scenes.game.gpUiManager.objectiveDialogue.objectiveTextField.text);
    }
}
