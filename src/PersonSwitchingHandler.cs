/*
 * SwitchPersons swaps the current level's lying person for the carried one. The number in a field
 * name does not always match GameConstants.currentLevel; for example, level 9 uses the level1
 * pair. Levels 14 to 16 hide two lying persons each. HidePersonInHand hides the carried persons
 * for levels 14 and 15 only.
 */
using UnityEngine;

public class PersonSwitchingHandler : MonoBehaviour
{

    public GameObject level1LyingPerson, level1PersonInHand, level2LyingPerson, level2PersonInHand, level3LyingPerson, level3PersonInHand, level4LyingPerson
        , level4PersonInHand, level5LyingPerson, level5PersonInHand, level6LyingPerson, level6PersonInHand, level8LyingPerson, level8PersonInHand, level9LyingPerson, level9PersonInHand,
        level13LyingPerson, level13PersonInHand , 
        level14LyingPerson1, level14LyingPerson2,level14PersonInHand, level15LyingPerson1,level15LyingPerson2,level15PersonInHand,level16LyingPerson1,level16LyingPerson2,level16PersonInHand;
    int currentLevel;

    public void  SwitchPersons()
    {
        // Reads the level at call time, so the swap follows the level being played.
        currentLevel = GameConstants.currentLevel;
        // Mapping: 9→level1, 1→level2, 4→level3, 6→level4, 2→level5, 7→level6, 11→level8,
        // 12→level9; 13 to 16 use their own numbers. Levels 0, 3, 5, 8, 10 and those above 16
        // change nothing.
        if (currentLevel == 9)
        {
            level1LyingPerson.SetActive(false);
            level1PersonInHand.SetActive(true);
        }
        else if (currentLevel == 1)
        {
            level2LyingPerson.SetActive(false);
            level2PersonInHand.SetActive(true);
        }
        else if (currentLevel == 4)
        {
            level3LyingPerson.SetActive(false);
            level3PersonInHand.SetActive(true);
        }
        else if (currentLevel == 6)
        {
            level4LyingPerson.SetActive(false);
            level4PersonInHand.SetActive(true);
        }
        else if (currentLevel == 2)
        {
            level5LyingPerson.SetActive(false);
            level5PersonInHand.SetActive(true);
        }
        else if (currentLevel == 7)
        {
            level6LyingPerson.SetActive(false);
            level6PersonInHand.SetActive(true);
        }
        else if (currentLevel == 11)
        {
            level8LyingPerson.SetActive(false);
            level8PersonInHand.SetActive(true);
        }
        else if (currentLevel == 12)
        {
            level9LyingPerson.SetActive(false);
            level9PersonInHand.SetActive(true);
        }
        else if (currentLevel == 13)
        {
            level13LyingPerson.SetActive(false);
            level13PersonInHand.SetActive(true);
        }
        else if (currentLevel == 14)
        {
            level14LyingPerson1.SetActive(false);
            level14LyingPerson2.SetActive(false);
            level14PersonInHand.SetActive(true);
        }
        else if (currentLevel == 15)
        {
            level15LyingPerson1.SetActive(false);
            level15LyingPerson2.SetActive(false);
            level15PersonInHand.SetActive(true);
        }
        else if (currentLevel == 16)
        {
            level16LyingPerson1.SetActive(false);
            level16LyingPerson2.SetActive(false);
            level16PersonInHand.SetActive(true);
        }
    }

    public void HidePersonInHand() {
        level14PersonInHand.SetActive(false);
        level15PersonInHand.SetActive(false);
       
    }
}
