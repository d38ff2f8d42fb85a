/*
 * Controls the main menu. Start seeds the rate-us flag, may show the rate-us dialogue, starts the
 * menu music and shows ads. Buttons open dialogues or move on to level selection. The Back key and
 * the Exit button both show an exit ad, and the once flag with EnableExitAd allows at most one
 * request per second.
 */
using System.Collections;
using UnityEngine;

public class MainMenuHandler : MonoBehaviour
{
    bool once = false;
    public GameObject aboutUsDialogue;
    public GameObject settingsDialogue;
    public GameObject levelSelection;
    public GameObject levelSelectionCam;
    public GameObject rateUsDialogue;
    public GameObject storeDialogue;
    public GameObject dummyEnvironment;

    void Start()
    {
        // The rate-us dialogue can appear only while this value stays 0.
        if (!PlayerPrefs.HasKey("RateUsNew"))
        {

            PlayerPrefs.SetInt("RateUsNew", 0);
        }
        ShowRateUsDialogue();
        SoundManager.instance.SetMainMenuMusic(true);
        ConsoliGSSUtills.showBanner();
        ConsoliGSSUtills.showAd(1);
    }


    void Update()
    {
        // GetKey is true on every frame the key is held. once blocks repeats until EnableExitAd
        // clears it after one second.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (!once)
            {
                once = true;
                ConsoliGSSUtills.showExitAd();
                StartCoroutine("EnableExitAd");
            }
        }
    }

    IEnumerator EnableExitAd()
    {
        yield return new WaitForSeconds(1);
        once = false;
    }

    public void AboutUsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        aboutUsDialogue.SetActive(true);
    }

    public void SettingsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        settingsDialogue.SetActive(true);
    }

    /// <summary>
    /// Switches from menu music to selection music, shows level selection, hides the dummy
    /// environment if one is assigned, and then turns this menu off.
    /// </summary>
    public void PlayButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        SoundManager.instance.SetMainMenuMusic(false);
        SoundManager.instance.SetSelectionScreenMusic(true);
        levelSelection.SetActive(true);
        

        if (dummyEnvironment) {
            dummyEnvironment.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    void ShowRateUsDialogue()
    {
        int RateUsState = PlayerPrefs.GetInt("RateUsNew");
        int rateItCount = PlayerPrefs.GetInt("RateIt", 1);
        Debug.Log("dagsdgjaksfahsjdglhkasjdb####....." + RateUsState);
        // RateIt starts at 1 and rises by one on each Start, so the dialogue appears on even
        // starts. For example, the first start (1) skips it, the second (2) shows it and the third
        // skips it.
        if (RateUsState == 0 && rateItCount % 2 == 0)
            rateUsDialogue.SetActive(true);
        PlayerPrefs.SetInt("RateIt", PlayerPrefs.GetInt("RateIt", 1) + 1);
    }

    public void MoreAppsButton()
    {
        SoundManager.instance.PlayButtonClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Game%20Dorbenor%20Studios&hl=en");
    }

    public void ExitClicked()
    {
        // Sets the same guard as the Back key, so a Back press in the next second does not show a
        // second ad.
        once = true;
        ConsoliGSSUtills.showExitAd();
        StartCoroutine("EnableExitAd");
    }
}
