/*
 * Runs the level selection screen. It locks or unlocks the level cards from the saved unlocked
 * count, starts a chosen level by setting GameConstants and loading the GamePlay scene, and
 * handles the unlock-all purchase. OnEnable registers this instance with ConsoliAds. Purchase
 * results arrive through IGSSInAppPurchases; a success for SKUS[1] stores the unlock and refreshes
 * the cards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionScript : MonoBehaviour, IGSSInAppPurchases
{
    public Transform levelCards;
    public GameObject unlockAllButton;
    int levelNo;
    public static bool levelUnlocked = false;
    public GameObject levelSelectionCam;
    public GameObject realLoading;

    public GameObject simpleLevels;
    public GameObject robotSelection;

    public GameObject dummyEnv;
    /// <summary>
    /// Used only in the debug log of unloackAllButtonClicked; the purchase itself is made with
    /// SKUS[1].
    /// </summary>
    private string unlockAllLevels = "com.telrozo.flying.police.robot.cop.car.unlock_all_levels";

    private void OnEnable()
    {
        ConsoliAds.Instance.levelSelectionScript = this;
    }

    void Awake()
    {
        // The "levelUnlocked" key is set to 1 only in PurchaseSuccessful, so this hides the button
        // once the purchase has been made.
        if (PlayerPrefs.GetInt("levelUnlocked", 0) == 1)
        {
            unlockAllButton.SetActive(false);
        }

        unlockLevels();
    }

    /// <summary>
    /// Card i counts as unlocked when i is at most the saved LevelsUnlocked value: its first two
    /// children are hidden when unlocked and shown when locked. With the default of 0, only card 0
    /// is open; with a saved value of 3, cards 0 to 3 are open.
    /// </summary>
    void unlockLevels() {
        for (int i = 0; i < levelCards.childCount; i++) {
            if (i <= PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked,0))
            {
                levelCards.GetChild(i).GetChild(0).gameObject.SetActive(false);
                levelCards.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                levelCards.GetChild(i).GetChild(0).gameObject.SetActive(true);
                levelCards.GetChild(i).GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    public void backButtonPressed()
    {
        SoundManager.instance.PlayButtonClickSound();
        realLoading.SetActive(true);
        // Returns to the GamePlay scene without changing the selected level or the robot.
        SceneManager.LoadSceneAsync("GamePlay");
    }

    /// <summary>
    /// Only stores the level number; startWatchVideoLevel reads it afterwards.
    /// </summary>
    public void watchVideoToPlay(int value)
    {
        SoundManager.instance.PlayButtonClickSound();
        levelNo = value;
    }

    /// <summary>
    /// Marks the level as a watch-video level and opens robot selection instead of loading the
    /// scene directly.
    /// </summary>
    public void startWatchVideoLevel() {
        GameConstants.isWatchVideoLevel = true;
        GameConstants.currentLevel = levelNo;
        robotSelection.SetActive(true);
        gameObject.SetActive(false);
    }
    public void unloackAllButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        string sku = unlockAllLevels;
        Debug.Log("Going to Purchase " + sku);
        // The SKU index here must match the one checked in PurchaseSuccessful.
        GSSInAppPurchases.PurchaseItem(GSSInAppPurchases.instance.SKUS[1].ID, this);
    }

    public void PurchaseSuccessful(string id)
    {
        if (id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            PlayerPrefs.SetInt("levelUnlocked", 1);
            PlayerPrefs.Save();
            // Setting the count to TotalLevels makes every card index up to TotalLevels pass the
            // check in unlockLevels.
            PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
            unlockAllButton.SetActive(false);
            unlockLevels();
            ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
            Debug.Log("Unlock All Levels Purchased");
        }
    }

    public void PurchaseFailed(string id)
    {
       
    }

    public void LockClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
    }

    public void LevelCardClicked(int levelNumber)
    {
        levelNo = levelNumber;
        SoundManager.instance.PlayButtonClickSound();
        // A level is playable when the saved count is at least its number, or when it is above
        // TotalLevels, which is never locked here. For example, with a saved count of 2, level 2
        // loads and level 3 does nothing.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) >= levelNo || levelNumber > GameConstants.TotalLevels)
        {
            GameConstants.isWatchVideoLevel = false;
            GameConstants.currentLevel = levelNo;
            gameObject.SetActive(false);
            SoundManager.instance.PlayButtonClickSound();
            SoundManager.instance.SetSelectionScreenMusic(false);
            // Each normal start resets the robot to index 0 and sets PlayLevel.
            GameConstants.currentRobot = 0;
            GameConstants.PlayLevel = true;
            realLoading.SetActive(true);
            Application.LoadLevel("GamePlay");
        }
    }

    public void ContractsButtonUp()
    {
        SoundManager.instance.PlayButtonClickSound();
        ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Contracts button pressed.");
        // BackToSimpleLevelsPressed turns the simple level list back on.
        simpleLevels.SetActive(false);
    }

    public void ContractsButtonDown()
    {

    }

    public void BackToSimpleLevelsPressed()
    {
        SoundManager.instance.PlayButtonClickSound();
        simpleLevels.SetActive(true);
    }
}
