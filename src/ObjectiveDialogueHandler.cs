/*
 * Runs the objective dialogue. SetObjectiveText fills the text field. OK resumes time, raises
 * ShowControls with this dialogue, shows every common control and enables the game timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogueHandler : MonoBehaviour
{
    string objectiveText;
    public Text objectiveTextField;

    public GameObject[] commoncontrols;
    public GameObject citymap;
    public GamePlayManager _GamePlayManager;

    void Start()
    {
        SoundManager.instance.PlayDialogueBoxSound();
    }

    public void SetObjectiveText(string text)
    {
        objectiveText = text;
        objectiveTextField.text = objectiveText;
    }
    public delegate void ShowGamePlayControls(GameObject dialogueReference);
    public static event ShowGamePlayControls ShowControls;

    public void OkButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        Time.timeScale = 1;
        if (ShowControls != null)
        {
            ShowControls(this.gameObject);
        }

        for (int i = 0; i < commoncontrols.Length; i++)
        {

            commoncontrols[i].SetActive(true);
        }

        // On level 1 the second common control stays hidden, so the array needs at least two
        // entries.
        if (GameConstants.currentLevel == 1)
        {
            commoncontrols[1].SetActive(false);
        }
        // Requires _GamePlayManager and its _gTimer to be assigned.
        _GamePlayManager._gTimer.TimerEnabled = true;
    }

}
