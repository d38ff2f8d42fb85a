/*
 * Button handlers here do no work of their own beyond raising their event; the rest are calls in
 * the other direction that switch UI pieces on and off. Every dialogue opens through ShowDialogue,
 * which sets Time.timeScale to 0, and the only line in this class that sets it back to 1 is
 * SetGamePaused(false). UpdateHealthBar also raises the warning, cancel and death events, and
 * ShowLevelCompleteDialogue records progress in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gameplay UI. Buttons raise static events that GamePlayManager handles; every dialogue hides the
/// controls and pauses the game until its own button resumes it.
/// </summary>
public class GpUiManager : MonoBehaviour
{
    public ObjectiveDialogueHandler objectiveDialogue;
    public PauseHandler pauseDialogue;
    public GameObject levelCompleteDialogue, levelFailDialogue, loading;
    public GameObject controls, robotControls, rccControls, jetControls, weaponControls, rocketLauncherButton, criminalCount;
    public GameObject flyButton, landButton, pickUpButton;
    public Image healthBar;
    public Text enemyBar;
    public PersonSwitchingHandler personSwitchingHandler;

    public delegate void ButtonPressed();
    public static event ButtonPressed OnFlyPressed, OnEquipWeaponPressed, OnRocketFirePressed, OnPickUpPressed;
    public static event ButtonPressed OnSwitchToRobotMode, OnSwitchTojetMode, OnFlyingCarMode, OnGroundCarMode, OnBoost, OnBoostDeactive;
    public static event ButtonPressed DisableJoyStick, StopRobotFlying, ShowWarning, CancelWarning, OnRobotDied;

    public delegate void FireButton(bool pressed);
    public static event FireButton OnFirePressed;

    /// <summary>
    /// An event is null when nothing subscribes, so each relay checks before raising it.
    /// </summary>
    public void FlyPressed() { if (OnFlyPressed != null) OnFlyPressed(); }
    public void FirePressed(bool pressed) { if (OnFirePressed != null) OnFirePressed(pressed); }
    public void EquipWeaponPressed() { if (OnEquipWeaponPressed != null) OnEquipWeaponPressed(); }
    public void RocketFirePressed() { if (OnRocketFirePressed != null) OnRocketFirePressed(); }
    public void PickUpPressed() { if (OnPickUpPressed != null) OnPickUpPressed(); }
    public void RobotModePressed() { if (OnSwitchToRobotMode != null) OnSwitchToRobotMode(); }
    public void CarModePressed() { if (OnSwitchTojetMode != null) OnSwitchTojetMode(); }
    public void FlyingCarModePressed() { if (OnFlyingCarMode != null) OnFlyingCarMode(); }
    public void GroundCarModePressed() { if (OnGroundCarMode != null) OnGroundCarMode(); }
    public void BoostPressed() { if (OnBoost != null) OnBoost(); }
    public void BoostReleased() { if (OnBoostDeactive != null) OnBoostDeactive(); }

    /// <summary>
    /// health is a fraction from 0 to 1. For example, 0.25 fills a quarter of the bar and raises
    /// ShowWarning, and 0 raises ShowWarning and then OnRobotDied. CancelWarning is raised on every
    /// call at or above 0.3, not only when health crosses that value.
    /// </summary>
    public void UpdateHealthBar(float health)
    {
        healthBar.fillAmount = health;
        if (health < 0.3f)
        {
            if (ShowWarning != null) ShowWarning();
        }
        else if (CancelWarning != null)
        {
            CancelWarning();
        }
        if (health <= 0 && OnRobotDied != null)
        {
            OnRobotDied();
        }
    }

    /// <summary>
    /// The order is: show the dialogue, hide the controls, tell subscribers to drop the joystick,
    /// then stop game time.
    /// </summary>
    void ShowDialogue(GameObject dialogue)
    {
        dialogue.SetActive(true);
        controls.SetActive(false);
        if (DisableJoyStick != null) DisableJoyStick();
        Time.timeScale = 0;
    }

    public void ShowObjectiveDialogue(string text)
    {
        ShowDialogue(objectiveDialogue.gameObject);
        // The objective text is set after the dialogue is active.
        objectiveDialogue.SetObjectiveText(text);
    }

    /// <summary>
    /// This hides the given dialogue and brings the controls back, but leaves Time.timeScale
    /// unchanged.
    /// </summary>
    public void ShowControls(GameObject dialogue)
    {
        dialogue.SetActive(false);
        controls.SetActive(true);
    }

    public void ShowLevelCompleteDialogue()
    {
        ShowDialogue(levelCompleteDialogue);
        // The level cards read LevelsUnlocked, so winning opens the next card.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) < GameConstants.currentLevel + 1)
        {
            // The stored value only rises. For example, winning level 4 sets it to 5, and a later
            // win of level 0 leaves it at 5.
            PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, GameConstants.currentLevel + 1);
        }
    }

    public void ShowLevelFailDialogue()
    {
        ShowDialogue(levelFailDialogue);
    }

    /// <summary>
    /// Resuming hides the pause dialogue and sets time back to 1, but does not reactivate the
    /// controls that ShowDialogue hid.
    /// </summary>
    public void SetGamePaused(bool paused)
    {
        if (paused)
        {
            ShowDialogue(pauseDialogue.gameObject);
            return;
        }
        pauseDialogue.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public void ManagePickUp()
    {
        if (StopRobotFlying != null) StopRobotFlying();
        pickUpButton.SetActive(true);
    }

    public void HasPickedUp()
    {
        pickUpButton.SetActive(false);
        personSwitchingHandler.SwitchPersons();
    }

    /// <summary>
    /// Weapon controls are only ever turned on here; any other type leaves them as they are.
    /// </summary>
    public void SetLevelType(int type)
    {
        // Shooting (1) and dual (3) levels fight; rescue levels (2) do not.
        if (type == 1 || type == 3)
        {
            weaponControls.SetActive(true);
        }
    }

    public void UpdateEnemyBar(string text) { enemyBar.text = text; }
    public void setRocketLauncherButton(bool show) { rocketLauncherButton.SetActive(show); }
    public void EnableCriminalCount(bool show) { criminalCount.SetActive(show); }
    public void EnableControls(bool show) { controls.SetActive(show); }
    public void RccControlsActive() { rccControls.SetActive(true); }
    public void RccControlsHide() { rccControls.SetActive(false); }
    public void RobotControlsActive() { robotControls.SetActive(true); }
    public void RobotControlsHide() { robotControls.SetActive(false); }
    public void JetControlsActive() { jetControls.SetActive(true); }
    public void JetControlsHide() { jetControls.SetActive(false); }
    public void ShowLoading() { loading.SetActive(true); }

    /// <summary>
    /// Exactly one of the fly and land buttons is active at a time.
    /// </summary>
    public void SetFlying(bool flying)
    {
        landButton.SetActive(flying);
        flyButton.SetActive(!flying);
    }
}
