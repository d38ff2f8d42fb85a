/*
 * Checks the player's forms and level goals through GamePlayManager and its GpUiManager. Each Fact
 * starts a level with Play.Level, drives it by UI presses or direct manager calls, and calls
 * Engine.Run between asserts, so the asserted timings show when each effect shows up. Later steps
 * in a Fact depend on earlier ones. For example, P4 carries the jet's landing position through to
 * the ground car and then the robot, and P3 must dismiss the objective dialogue before the
 * pick-up.
 */
using SWS;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

// P1-P8: flying, weapon, rescue, vehicles, transform, parking, stunts, plane camera and tiger.
public class PlayerTests
{
    [Fact]
    public void P1_FlyThenLandWithDustAndShake()
    {
        GamePlayManager g = Play.Level(0);
        GpUiManager ui = g.gpUiManager;
        HeroCtrl robot = g.myPlayer.GetComponent<HeroCtrl>();
        // FlyPressed toggles: the first press takes off (PlayerState true, land button shown) and
        // the second press lands.
        ui.FlyPressed();
        Assert.True(robot.PlayerState());
        Assert.True(ui.landButton.activeSelf && !ui.flyButton.activeSelf);
        ui.FlyPressed();
        Assert.False(robot.PlayerState());
        Assert.True(ui.flyButton.activeSelf && !ui.landButton.activeSelf);
        // Only the landing turns on dust and camera shake, and the dust must be off again by the
        // time Engine.Run(0.5f) returns.
        Assert.True(g.dustParticles.activeSelf);
        Assert.True(g.playerCam.GetComponent<ShakeCamera>().isShakeRunning);
        Engine.Run(0.5f);
        Assert.False(g.dustParticles.activeSelf);
    }

    [Fact]
    public void P2_EquipPulseTogglesTheWeaponOnce()
    {
        GamePlayManager g = Play.Level(0);
        HeroCtrl robot = g.myPlayer.GetComponent<HeroCtrl>();
        // EquipWeaponPressed also toggles: after 0.2 seconds the weapon is held without combat
        // starting, and a second press puts it away.
        g.gpUiManager.EquipWeaponPressed();
        Engine.Run(0.2f);
        Assert.True(robot.holdsWeapon);
        Assert.False(robot.doCombat);
        g.gpUiManager.EquipWeaponPressed();
        Engine.Run(0.2f);
        Assert.False(robot.holdsWeapon);
    }

    [Fact]
    public void P3_RescueCutscenePickUpAndDropOff()
    {
        GamePlayManager g = Play.Level(1);
        GpUiManager ui = g.gpUiManager;
        PersonHitHandler cutscene = g.levelHandler.levelModel.GetComponent<PersonHitHandler>();
        // At 3.02 seconds into level 1 the cutscene is at the stumble: the ouch sound plays, the
        // first wheel animation has stopped and the walker is past x = 20.
        Engine.Run(3.02f);
        Assert.True(SoundManager.instance.ouchSound.isPlaying);
        Assert.True(cutscene.walkingPerson.GetComponent<Animator>().GetBool("Stumble"));
        Assert.False(cutscene.wheelAnims[0].isPlaying);
        Assert.True(cutscene.walkingPerson.transform.position.x > 20);
        // Six more seconds, about 9.02 in all, bring up the injured person, the picking spot and
        // the objective dialogue.
        Engine.Run(6);
        Assert.True(cutscene.realInjuredPerson.activeSelf && cutscene.pickingSpot.activeSelf);
        Assert.True(ui.objectiveDialogue.gameObject.activeSelf);
        ui.objectiveDialogue.OkButtonClicked();

        PickUpHandler zone = cutscene.pickingSpot.GetComponent<PickUpHandler>();
        // Flying first shows that entering the zone forces a landing: one 0.02 step snaps the
        // player to pickingPosition with PlayerState false.
        ui.FlyPressed();
        g.myPlayer.transform.position = zone.transform.position;
        Engine.Run(0.02f);
        Assert.True(zone.finalSpot.activeSelf);
        // Child index 1 of the zone holds the SkinnedMeshRenderer that must be hidden on arrival.
        Assert.False(zone.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled);
        Assert.False(zone.mapPoint.activeSelf);
        Assert.Equal(g.levelHandler.levelModel.pickingPosition.position, g.myPlayer.transform.position);
        Assert.False(g.myPlayer.GetComponent<HeroCtrl>().PlayerState());
        Assert.True(ui.pickUpButton.activeSelf);

        ui.PickUpPressed();
        Assert.False(ui.pickUpButton.activeSelf);
        Assert.False(ui.personSwitchingHandler.level2LyingPerson.activeSelf);
        Assert.True(ui.personSwitchingHandler.level2PersonInHand.activeSelf);
        // Carrying the person onto finalSpot must complete the level within one 0.02 step.
        g.myPlayer.transform.position = zone.finalSpot.transform.position;
        Engine.Run(0.02f);
        Assert.True(ui.levelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void P4_RobotCarFlyingCarAndBack()
    {
        GamePlayManager g = Play.Level(0);
        GpUiManager ui = g.gpUiManager;
        // The robot is placed at (5, 0, 5) so the ground car can be checked to appear exactly
        // there.
        g.myPlayer.transform.position = new Vector3(5, 0, 5);
        ui.CarModePressed();
        Assert.False(g.myPlayer.activeSelf || g.playerCam.activeSelf);
        Assert.Equal("converttocar", g.convertedRobocarAnim.clip);
        Engine.Run(2.5f);
        Assert.True(g.groundCar.activeInHierarchy && g.rccCamera.activeSelf && ui.rccControls.activeSelf);
        Assert.Equal(new Vector3(5, 0, 5), g.groundCar.transform.position);
        Assert.Equal(g.groundCar, g.bl_MiniMaphandler.m_Target);
        // The robot button is still hidden at 2.5 seconds and shown by 4.5 seconds.
        Assert.False(g.robotButton.activeSelf);
        Engine.Run(2);
        Assert.True(g.robotButton.activeSelf);

        ui.FlyingCarModePressed();
        Engine.Run(2.5f);
        // The jet does not take the car's spot but appears at the fixed point (55, 237.12, -165).
        Assert.Equal(new Vector3(55, 237.12f, -165), g.jet.transform.position);
        Assert.True(g.jet.activeInHierarchy && g.jetcam.activeSelf && ui.jetControls.activeSelf);
        // Boost sets Speed to 500 and turns on chromatic aberration and boost particles. Release
        // sets Speed back to 2 and turns both off.
        ui.BoostPressed();
        Assert.Equal(500, g.jet.GetComponent<FlightSystem>().Speed);
        Assert.True(g.jetcam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled && g.boostParticles.activeSelf);
        ui.BoostReleased();
        Assert.Equal(2, g.jet.GetComponent<FlightSystem>().Speed);
        Assert.False(g.jetcam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled || g.boostParticles.activeSelf);

        ui.GroundCarModePressed();
        // The jet's position is captured at the moment of the switch, and both the ground car and
        // later the robot must appear at it.
        Vector3 jetAt = g.jet.transform.position;
        Engine.Run(3.5f);
        Assert.Equal(jetAt, g.groundCar.transform.position);
        Assert.True(ui.rccControls.activeSelf && !g.flyingcarActiveButton.activeSelf);
        // The flying car button is hidden at 3.5 seconds and shown within one more second.
        Engine.Run(1);
        Assert.True(g.flyingcarActiveButton.activeSelf);

        ui.RobotModePressed();
        Assert.Equal("converttorobot", g.convertedRobocarAnim.clip);
        Engine.Run(2.5f);
        Assert.True(g.myPlayer.activeSelf && g.playerCam.activeSelf && ui.robotControls.activeSelf);
        Assert.Equal(jetAt, g.myPlayer.transform.position);
    }

    [Fact]
    public void P5_TransformPlayerShowsTheNewFormAfterTheAnimation()
    {
        GamePlayManager g = Play.Level(0);
        PlayerComponetsHandler jet = Scenes.jetHandler;
        g.myPlayer.transform.position = new Vector3(3, 0, 3);
        // Every form in _AllPlayers is hidden and moved to the robot's (3, 0, 3), while the
        // converted car plays startTransformation.
        g.TransformPlayer(jet);
        foreach (Transform form in g._AllPlayers)
        {
            Assert.False(form.gameObject.activeSelf);
            Assert.Equal(new Vector3(3, 0, 3), form.position);
        }
        Assert.True(g.convertedcar.activeSelf);
        Assert.Equal("startTransformation", g.convertedFlyingcarAnim.clip);
        Engine.Run(2.5f);
        Assert.True(g.jet.activeSelf && g.jetcam.activeSelf && g.gpUiManager.jetControls.activeSelf);
        Assert.False(g.convertedcar.activeSelf);
        Assert.Equal(g.jet, g.bl_MiniMaphandler.m_Target);
        // _currentPlayer now holds the jet's transform.
        Assert.Equal(g.jet.transform, g._currentPlayer);
        // A second call with the same handler while the jet is current plays revertTransformation
        // instead.
        g.TransformPlayer(jet);
        Assert.Equal("revertTransformation", g.convertedFlyingcarAnim.clip);
    }

    [Fact]
    public void P6_ParkingsSwapTheVehicleThenComplete()
    {
        GamePlayManager g = Play.Level(4);
        LevelModel level = g.levelHandler.levelModel;
        // Level 4 waits 2 seconds before the spline mover and parking objects start.
        // currentParking reads 1 while the active object sits at index 0.
        Engine.Run(2);
        level._splineMove.StartMove();
        g.levelHandler.EnableSplineMove(true);
        g.levelHandler.EnableParkingObject(true);
        Assert.Equal(1, level.currentParking);
        Assert.True(level._parkingObjects[0].gameObject.activeSelf);

        // The first clear shows 1/2 and activates the vehicle, camera, controls and parking point
        // at index 1. By 0.1 seconds later the mover has reached a positive z.
        g.ParkingCleared();
        Engine.Run(0.5f);
        Assert.Equal("1/2", g.gpUiManager.enemyBar.text);
        Assert.True(level._levelPlayers[1].gameObject.activeSelf && level._levelPlayersCam[1].gameObject.activeSelf);
        Assert.True(level._levelPlayersControls[1].gameObject.activeSelf && level._parkingPoints[1].gameObject.activeSelf);
        Engine.Run(0.1f);
        Assert.True(level._splineMove.transform.position.z > 0);

        g.ParkingCleared();
        // The second clear stops the timer at once. The complete dialogue appears only between 1.2
        // and 1.32 seconds later.
        Assert.False(g._gTimer.TimerEnabled);
        Engine.Run(1.2f);
        Assert.False(g.gpUiManager.levelCompleteDialogue.activeSelf);
        Engine.Run(0.12f);
        Assert.True(g.gpUiManager.levelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void P7_TwoStuntsCompleteTheLevel()
    {
        GamePlayManager g = Play.Level(3);
        Engine.Run(2);
        g.StuntsCleared();
        // One stunt is not enough: isStuntsCleared stays false until the second call. After that
        // call the bar reads 2/2, the timer stops and the dialogue follows within a second.
        Assert.False(g.levelHandler.levelModel.isStuntsCleared);
        g.StuntsCleared();
        Engine.Run(0.02f);
        Assert.True(g.levelHandler.levelModel.isStuntsCleared);
        Assert.Equal("2/2", g.gpUiManager.enemyBar.text);
        Assert.False(g._gTimer.TimerEnabled);
        Engine.Run(1);
        Assert.True(g.gpUiManager.levelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void P8_PlaneCameraStartPositionAndTiger()
    {
        GamePlayManager g = Play.Level(5);
        PlayerComponetsHandler jet = Scenes.jetHandler;
        // The robot flies before the plane camera is enabled. On level 5, enabling it activates
        // entry 5 of _planeCamera, hides jetcam and leaves the robot landed.
        g.gpUiManager.FlyPressed();
        jet.EnablePlaneCamera(true);
        Assert.True(jet._planeCamera[5].gameObject.activeSelf);
        Assert.False(g.jetcam.activeSelf);
        Assert.False(g.myPlayer.GetComponent<HeroCtrl>().PlayerState());
        Engine.Run(0.5f);
        // Half a second later the robot is past z = -2. SetPosition then puts the jet on
        // _planeStartPosition[5], the same index as the camera.
        Assert.True(g.myPlayer.transform.position.z > -2);
        jet.SetPosition();
        Assert.Equal(jet._planeStartPosition[5].position, g.jet.transform.position);

        // ZeeConvertToTiger puts the tiger where the robot stands, swaps the robot and its camera
        // for the tiger's, and points the minimap at the tiger.
        g.ZeeConvertToTiger();
        Assert.Equal(g.myPlayer.transform.position, g.myTiger.transform.position);
        Assert.True(g.myTiger.activeSelf && g.myTigerCam.activeSelf);
        Assert.False(g.myPlayer.activeSelf || g.playerCam.activeSelf);
        Assert.Equal(g.myTiger, g.bl_MiniMaphandler.m_Target);
    }
}
