/*
 * Checks the main menu and its background timeline, level selection, and the unlock-all purchase.
 * It also checks several components built on bare objects: the loading fade, the local
 * notification, tween samples, the ad example script and the particle multiplier. Menu tests start
 * from Menu, which seeds the unlocked-level count before the menu scene loads. Platform calls are
 * seen only as printed text, so most checks search the console log, which Play.Fresh redirects
 * into a fresh StringWriter for each test.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// M1-M5 and X1-X5: main menu, level selection, unlock-all, loading, notification, samples, ad example, particle multiplier.
public class MenuTests
{
    /// <summary>
    /// Everything written to the console since the last Play.Fresh.
    /// </summary>
    static string Log { get { return Play.log.ToString(); } }

    /// <summary>
    /// LevelsUnlocked is written before the scene is registered and loaded, so anything reading it
    /// at start sees the value. The 0.1 s run lets the scene start up.
    /// </summary>
    static void Menu(int unlocked = 0)
    {
        Play.Fresh();
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, unlocked);
        Scenes.MainMenu();
        Engine.Run(0.1f);
    }

    /// <summary>
    /// A card counts as locked only when both its first and second children are active. An index
    /// past the last card makes GetChild throw.
    /// </summary>
    static bool Locked(int card)
    {
        Transform c = Scenes.levels.levelCards.GetChild(card);
        return c.GetChild(0).gameObject.activeSelf && c.GetChild(1).gameObject.activeSelf;
    }

    [Fact]
    public void M1_RateUsOnTheSecondStartMusicAndAds()
    {
        // The first menu load creates RateUsNew at 0 without showing the dialogue. It also starts
        // the music and logs the banner and ad calls.
        Menu();
        Assert.True(PlayerPrefs.HasKey("RateUsNew"));
        Assert.Equal(0, PlayerPrefs.GetInt("RateUsNew"));
        Assert.False(Scenes.menu.rateUsDialogue.activeSelf);
        Assert.True(SoundManager.instance.mainMenuMusic.isPlaying);
        Assert.Contains("ConsoliGSSUtills.showBanner", Log);
        Assert.Contains("ConsoliGSSUtills.showAd 1", Log);
        // A second menu load shows the rate-us dialogue.
        SceneManager.LoadSceneAsync("MainMenu");
        Engine.Run(0.1f);
        Assert.True(Scenes.menu.rateUsDialogue.activeSelf);
    }

    [Fact]
    public void M2_MenuButtonsAndTheOncePerSecondExitAd()
    {
        Menu();
        MainMenuHandler menu = Scenes.menu;
        // Holding Escape for 1.5 s logs two exit ads, not one per frame, which fits a limit of one
        // per second.
        Input.SetKey(KeyCode.Escape, true);
        Engine.Run(1.5f);
        Assert.Equal(2, Regex.Matches(Log, "showExitAd").Count);
        Input.SetKey(KeyCode.Escape, false);
        // The Exit button logs a third exit ad directly.
        menu.ExitClicked();
        Assert.Equal(3, Regex.Matches(Log, "showExitAd").Count);
        menu.AboutUsClicked();
        menu.SettingsClicked();
        Assert.True(menu.aboutUsDialogue.activeSelf && menu.settingsDialogue.activeSelf);
        menu.MoreAppsButton();
        Assert.Contains("OpenURL https://", Log);
        // Play swaps the menu and its dummy environment for level selection and changes the music.
        menu.PlayButtonClicked();
        Assert.True(menu.levelSelection.activeSelf);
        Assert.False(menu.gameObject.activeSelf || menu.dummyEnvironment.activeSelf);
        Assert.False(SoundManager.instance.mainMenuMusic.isPlaying);
        Assert.True(SoundManager.instance.selectionScreenMusic.isPlaying);
    }

    [Fact]
    public void M3_MenuBackgroundTimeline()
    {
        Menu();
        MainMenuLive live = Scenes.menuBackground;
        // Counting the 0.1 s that Menu already ran, the checkpoints fall at 6.9, 7.1, 8.6, 14.6
        // and 17.6 s. The ground car gives way to the converter, then the flying car and its
        // camera, then the enemy spawner turns on and later off.
        Engine.Run(6.8f);
        Assert.True(live.groundcar.activeSelf && !live.converter.activeSelf);
        Engine.Run(0.2f);
        Assert.True(!live.groundcar.activeSelf && live.converter.activeSelf && !live.groundcam.activeSelf);
        Engine.Run(1.5f);
        Assert.True(!live.converter.activeSelf && live.flyingcar.activeSelf && live.flyingcarcam.activeSelf);
        Engine.Run(6);
        Assert.Equal(0, live.flyingcar.transform.eulerAngles.z);
        Assert.Equal(20, live.flyingcar.transform.eulerAngles.y);
        Assert.True(live.enemyspawner.activeSelf);
        Engine.Run(3);
        Assert.False(live.enemyspawner.activeSelf);
    }

    [Fact]
    public void M4_CardsFollowLevelsUnlockedAndOnlyOpenOnesPlay()
    {
        // With 2 unlocked, cards 0 to 2 are open, and cards 3 and 18 are locked.
        Menu(2);
        Scenes.menu.PlayButtonClicked();
        Assert.False(Locked(0) || Locked(2));
        Assert.True(Locked(3) && Locked(18));
        GameConstants.currentRobot = 3;
        // A locked card changes nothing: the level stays 0 and the selection screen stays up.
        Scenes.levels.LevelCardClicked(5);
        Assert.Equal(0, GameConstants.currentLevel);
        Assert.True(Scenes.levels.gameObject.activeSelf);
        // An open card shows loading, resets the robot from 3 to 0 and sets PlayLevel. The level
        // loads after one step.
        Scenes.levels.LevelCardClicked(1);
        Assert.True(Scenes.levels.realLoading.activeSelf);
        Assert.Equal(0, GameConstants.currentRobot);
        Assert.True(GameConstants.PlayLevel);
        Engine.Run(0.1f);
        Assert.Equal(1, GameConstants.currentLevel);
        Assert.Equal("Objective of level 1", Scenes.game.gpUiManager.objectiveDialogue.objectiveTextField.text);
    }

    [Fact]
    public void M4_BattleCardsWatchVideoContractsAndBack()
    {
        Menu();
        LevelSelectionScript levels = Scenes.levels;
        Scenes.menu.PlayButtonClicked();
        // The contracts button hides the simple levels, and the back button shows them again.
        levels.ContractsButtonUp();
        Assert.False(levels.simpleLevels.activeSelf);
        levels.BackToSimpleLevelsPressed();
        Assert.True(levels.simpleLevels.activeSelf);
        // The video path marks a watch-video level 4 and opens robot selection.
        levels.watchVideoToPlay(4);
        levels.startWatchVideoLevel();
        Assert.True(GameConstants.isWatchVideoLevel && levels.robotSelection.activeSelf);
        Assert.Equal(4, GameConstants.currentLevel);

        // The screen is re-enabled by hand before the next click. Card 17 works with nothing
        // unlocked and clears the watch-video flag. Back then leads into a level model that has a
        // RobotBattleHandler.
        levels.gameObject.SetActive(true);
        levels.LevelCardClicked(17);
        Assert.Equal(17, GameConstants.currentLevel);
        Assert.False(GameConstants.isWatchVideoLevel);
        levels.backButtonPressed();
        Engine.Run(0.1f);
        Assert.True(Scenes.game.levelHandler.levelModel.GetComponent<RobotBattleHandler>());
    }

    [Fact]
    public void M5_UnlockAllIsUnpaidUntilTheStoreReportsThePurchase()
    {
        Menu();
        LevelSelectionScript levels = Scenes.levels;
        Scenes.menu.PlayButtonClicked();
        // The purchase request is only logged here. Until the store reports success, the button
        // and the locks stay.
        levels.unloackAllButtonClicked();
        Assert.Contains("PurchaseItem unlock_all_levels", Log);
        Assert.True(levels.unlockAllButton.activeSelf && Locked(1));
        // A success for another item changes nothing.
        levels.PurchaseSuccessful("remove_ads");
        Assert.True(levels.unlockAllButton.activeSelf && Locked(1));

        // Only the ID of the second entry in SKUS counts as the unlock-all purchase.
        levels.PurchaseSuccessful(GSSInAppPurchases.instance.SKUS[1].ID);
        Assert.Equal(GameConstants.TotalLevels, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));
        Assert.False(levels.unlockAllButton.activeSelf);
        // The loop runs up to TotalLevels inclusive, so it checks TotalLevels + 1 cards.
        for (int i = 0; i <= GameConstants.TotalLevels; i++) Assert.False(Locked(i));
        // After a menu reload, the button stays hidden.
        SceneManager.LoadSceneAsync("MainMenu");
        Engine.Run(0.1f);
        Scenes.menu.PlayButtonClicked();
        Assert.False(Scenes.levels.unlockAllButton.activeSelf);
    }

    [Fact]
    public void X1_LoadingOverlayFadesOutAndStops()
    {
        // The layer reads 0.4 after the 0.1 s start and -0.2 one second later, a drop of 0.6. The
        // expected value is below zero, so no clamp at 0 is expected.
        Menu();
        Assert.Equal(0.4f, Scenes.fade.LoadingLayer.color.a, 3);
        Engine.Run(1);
        Assert.Equal(-0.2f, Scenes.fade.LoadingLayer.color.a, 3);
    }

    [Theory]
    [InlineData(true, false, "Come back", "SetRepeatingNotification(1, 7200000, Game, Come back, Come back, 7200000, 1, 1, 1, app_icon, app_icon, 16729156, ")]
    [InlineData(true, true, "Come back", "SetRepeatingNotification(1, 120000, Game, TEST NOTIFICATION. DEBUG MODE IS ON., ")]
    [InlineData(false, false, "Come back", null)]
    [InlineData(true, false, "", null)]
    public void X2_LocalNotificationIsScheduledOnlyWhenEnabledWithText(bool enabled, bool debug, string text, string call)
    {
        Play.Fresh();
        // The delay of 2 hours is 2 × 3,600,000 = 7,200,000 ms. Debug mode instead uses 120,000 ms
        // and its own text. Each expected call is a prefix, so later arguments go unchecked.
        LocalNotification notification = new GameObject("Notification").AddComponent<LocalNotification>();
        notification.EnableLocalNotification = enabled;
        notification.isDebugOn = debug;
        notification.NotificationText = text;
        notification.HoursDelay = 2;
        Engine.Run(0.02f);
        // Sleep is disabled in every case, including those where nothing is scheduled.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // With notifications disabled or with empty text, no Android call is made at all.
        if (call == null) Assert.DoesNotContain("AndroidJavaClass", Log);
        else Assert.Contains("AndroidJavaClass net.agasper.unitynotification.UnityNotificationManager." + call, Log);
    }

    [Fact]
    public void X3_SamplesMoveAndTurnThereAndBack()
    {
        Play.Fresh();
        // The samples drive the iTween stub. The mover is near x = 2 at 1.12 s and back near 0 at
        // 2.12 s, and the turner is near 90 degrees at 1.42 s.
        GameObject moving = new GameObject("Move"), turning = new GameObject("Rotate");
        moving.AddComponent<MoveSample>();
        turning.AddComponent<RotateSample>();
        Engine.Run(1.12f);
        Assert.InRange(moving.transform.position.x, 1.95f, 2);
        Engine.Run(0.3f);
        Assert.InRange(turning.transform.eulerAngles.x, 89, 90);
        Engine.Run(0.7f);
        Assert.InRange(moving.transform.position.x, 0, 0.05f);
    }

    [Fact]
    public void X4_AdExampleAsksTheSdkAndPurchasesAreCancelled()
    {
        Play.Fresh();
        // Each expected line ends in a line break, so a call such as "showAd 1" must match a whole
        // logged line, not the start of a longer one.
        exampleScript example = new GameObject("Example").AddComponent<exampleScript>();
        example.showBanner();
        example.hideBanner();
        example.showExitAd();
        example.showRewardedVideo();
        example.showPauseAd();
        example.showGamePlayAd();
        example.showMainMenu();
        example.logEvent();
        example.sendFeedbackEmail();
        example.rateApp();
        example.showPanelView();
        example.purchaseIAppItem();
        foreach (string call in new[] { "showBanner", "hideBanner", "showExitAd", "logScreen showExitAd", "showRewardedVideo", "showAd 0", "showAd 1", "showAd 2",
            "logScreen testScene", "sendFeedbackEmail", "openRateApp", "showPanelView MASTERVIEW" })
            Assert.Contains("ConsoliGSSUtills." + call + "\n", Log);
        Assert.Contains("Purchase Cancelled with SKU::com.gss.policesniperguard.unlockallguns", Log);
    }

    [Fact]
    public void X5_MultiplierScalesItsChildSystemsOnly()
    {
        Play.Fresh();
        GameObject effect = new GameObject("Effect");
        effect.SetActive(false);
        // The object is inactive while the multiplier is added and set, so the value 2 is in place
        // before activation.
        effect.AddComponent<UnityStandardAssets.Effects.ParticleSystemMultiplier>().multiplier = 2;
        ParticleSystem[] systems = new ParticleSystem[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject o = new GameObject("System");
            // Only the first two systems are parented. The third, outside the hierarchy, must keep
            // a multiplier of 1.
            if (i < 2) o.transform.SetParent(effect.transform);
            systems[i] = o.AddComponent<ParticleSystem>();
        }
        effect.SetActive(true);
        Engine.Run(0.02f);
        foreach (ParticleSystem system in systems)
        {
            float expected = system == systems[2] ? 1 : 2;
            Assert.Equal(expected, system.main.startSizeMultiplier);
            Assert.Equal(expected, system.main.startSpeedMultiplier);
        }
    }
}
