/*
 * Drives gameplay levels and checks the combat rules: minigun spin-up and firing, kill counting
 * and level completion, the rocket, the robot's health and death, and the jet health bar. Every
 * test starts from Play.Level, which resets the static engine state and, by default, confirms the
 * objective dialogue, so the level is running when the test takes over. Engine.Run advances
 * simulated seconds. Most checks sit just before and just after a timing boundary, so moving a
 * delay in the game changes which side of the boundary a check lands on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// C1-C5: minigun, kills and completion, rocket, health and death, jet health bar.
public class CombatTests
{
    /// <summary>
    /// Takes the first Enemy-tagged object in the order returned. An empty result makes the index
    /// throw, so callers need at least one enemy alive.
    /// </summary>
    static GameObject Nearest() { return GameObject.FindGameObjectsWithTag("Enemy")[0]; }

    [Fact]
    public void C1_MinigunOpensFiresAfter07sAndStopsOnRelease()
    {
        GamePlayManager g = Play.Level(0);
        // As in every test that calls Nearest, two simulated seconds pass before an enemy is
        // looked up.
        Engine.Run(2);
        CharacterDamage enemy = Nearest().GetComponent<CharacterDamage>();
        // A half-second press and release must leave the gun not firing and the enemy at its full
        // 100 hit points, so firing needs the button held through the whole spin-up.
        g.OnFireDown();
        Engine.Run(0.5f);
        g.OnFireUp();
        Engine.Run(1);
        Assert.False(g.miniGunFireHandler.gunStartFiring);
        Assert.Equal(100, enemy.hitPoints);

        // A second press plays the opening clip at speed 5.
        g.OnFireDown();
        Assert.Equal("gun_open", g.Gun.clip);
        Assert.Equal(5, g.Gun1["gun_open"].speed);
        // 0.68 s stays just short of the 0.7 s spin-up, and the next 0.02 s reaches 0.70. Both
        // handlers must therefore start firing together exactly at that boundary.
        Engine.Run(0.68f);
        Assert.False(g.miniGunFireHandler2.gunStartFiring);
        float before = enemy.hitPoints;
        Engine.Run(0.02f);
        Assert.True(g.miniGunFireHandler.gunStartFiring && g.miniGunFireHandler2.gunStartFiring);
        // The first firing frame must take between 6 and 14 of the enemy's 100 hit points.
        Assert.InRange(before - enemy.hitPoints, 6, 14);
        Transform barrel = g.miniGunFireHandler.miniGun_FrontSideRotator.transform;
        float angle = barrel.eulerAngles.z;
        Assert.True(SoundManager.instance.miniGunFiredSound.isPlaying);
        Assert.True(g.playerCam.GetComponent<ShakeCamera>().isShakeRunning);
        Engine.Run(0.2f);
        // After 0.2 s of firing, four shells exist. The barrel has turned about 0.2 × 720 = 144
        // degrees, accepted from 136.8 to 151.2.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("EmptyShell").Length);
        Assert.InRange(barrel.eulerAngles.z - angle, 0.19f * 720, 0.21f * 720);

        // On release, firing stops within one 0.02 s step, the sound stops and the closing clip
        // plays. The barrel then keeps its angle through the next 0.2 s.
        g.OnFireUp();
        Engine.Run(0.02f);
        Assert.False(g.miniGunFireHandler.firing || g.miniGunFireHandler2.firing);
        Assert.False(SoundManager.instance.miniGunFiredSound.isPlaying);
        Assert.Equal("gun_close", g.Gun1.clip);
        angle = barrel.eulerAngles.z;
        Engine.Run(0.2f);
        Assert.Equal(angle, barrel.eulerAngles.z);
    }

    [Fact]
    public void C2_KillingBothCriminalsCompletesTheLevel15sLater()
    {
        GamePlayManager g = Play.Level(0);
        Engine.Run(2);
        // After one kill, a single 0.02 s step must already show the count "1/2".
        Play.Kill(Nearest());
        Engine.Run(0.02f);
        Assert.Equal("1/2", g.gpUiManager.enemyBar.text);
        // The completion dialogue is still hidden 1.4 s after the second kill and shown by 1.52 s,
        // which brackets the delay to within 0.12 s.
        Play.Kill(Nearest());
        Engine.Run(1.4f);
        Assert.Equal("2/2", g.gpUiManager.enemyBar.text);
        Assert.False(g.gpUiManager.levelCompleteDialogue.activeSelf);
        Engine.Run(0.12f);
        Assert.True(g.gpUiManager.levelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void C2_DualLevelCountsKillsWithoutCompleting()
    {
        // Level 2 counts both kills but shows no completion dialogue even after 2 s.
        GamePlayManager g = Play.Level(2);
        Engine.Run(2);
        Play.KillAll();
        Engine.Run(2);
        Assert.Equal("2/2", g.gpUiManager.enemyBar.text);
        Assert.False(g.gpUiManager.levelCompleteDialogue.activeSelf);
    }

    [Theory]
    [InlineData(17, 10)]
    [InlineData(18, 20)]
    public void C2_RobotBattleWaveGivesHealthAndStartsTheCountAgain(int level, float bonus)
    {
        // Levels 17 and 18 give 10 and 20 health per cleared wave. For example, at level 18 the
        // health read after the hit must rise by exactly 20.
        GamePlayManager g = Play.Level(level);
        Engine.Run(0.5f);
        // The 50 damage leaves room below full health, so the bonus can show in the value.
        g.playerControllerExtension.ApplyDamage(50);
        float health = g.playerControllerExtension.health;
        // No Engine.Run follows, so the bonus and the reset of the kill count must happen inside
        // the kill calls themselves.
        Play.KillAll();
        Assert.Equal(health + bonus, g.playerControllerExtension.health);
        Assert.Equal(0, g.enemiesKilledSoFar);
        Assert.False(g.gpUiManager.levelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void C3_RocketKillsTheNearestEnemyAndReloads()
    {
        GamePlayManager g = Play.Level(0);
        Engine.Run(2);
        GameObject target = Nearest();
        // Firing hides the button and launches exactly one missile.
        g.gpUiManager.RocketFirePressed();
        Assert.False(g.gpUiManager.rocketLauncherButton.activeSelf);
        Assert.Single(GameObject.FindGameObjectsWithTag("Missile"));
        // Within one second the targeted enemy is destroyed, one enemy remains and the missile is
        // gone. A destroyed object tests false here.
        Engine.Run(1);
        Assert.False(target);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Missile"));
        // A press during the reload launches nothing. The button is back within two seconds.
        g.gpUiManager.RocketFirePressed();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Missile"));
        Engine.Run(2);
        Assert.True(g.gpUiManager.rocketLauncherButton.activeSelf);
    }

    [Fact]
    public void C4_EnemyAttacksLowerHealthWarnAndKillTheRobot()
    {
        GamePlayManager g = Play.Level(0);
        Image bar = g.gpUiManager.healthBar;
        // The two readings fit a steady 0.05 loss per second: one step by 1.1 s gives 0.95, and
        // fifteen steps by 15.1 s give 0.25. At 0.25 the warning beep plays.
        Engine.Run(1.1f);
        Assert.Equal(0.95f, bar.fillAmount, 3);
        Engine.Run(14);
        Assert.Equal(0.25f, bar.fillAmount, 3);
        Assert.True(SoundManager.instance.warningBeepSound.isPlaying);
        // Adding health stops the beep at once, without a frame in between.
        g.playerControllerExtension.AddHealth(20);
        Assert.False(SoundManager.instance.warningBeepSound.isPlaying);

        // At death, the robot is hidden and the death scene appears at the robot's position with
        // the spark sound.
        Engine.Run(9);
        Assert.Equal(0, bar.fillAmount);
        Assert.False(g.myPlayer.activeSelf);
        Assert.True(g.robotDeathScene.activeSelf);
        Assert.Equal(g.myPlayer.transform.position, g.robotDeathScene.transform.position);
        Assert.True(SoundManager.instance.sparkSound.isPlaying);
        // Flares are off 3 s after death. The fail dialogue is still hidden then and shown one
        // second later.
        Engine.Run(3);
        Assert.False(g.flareParticles.activeSelf);
        Assert.False(g.gpUiManager.levelFailDialogue.activeSelf);
        Engine.Run(1);
        Assert.True(g.gpUiManager.levelFailDialogue.activeSelf);
    }

    [Fact]
    public void C5_JetHealthBarLosesAFifthOnlyWhileTheJetHasHP()
    {
        GamePlayManager g = Play.Level(0);
        // One call takes a fifth off a full bar, leaving 0.8.
        g.JethealthBar();
        Assert.Equal(0.8f, g.healthBarFiller.fillAmount, 3);
        // With the jet at 0 HP, a further call leaves the bar unchanged.
        g.jet.GetComponent<DamageManager>().HP = 0;
        g.JethealthBar();
        Assert.Equal(0.8f, g.healthBarFiller.fillAmount, 3);
    }
}
