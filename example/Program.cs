// Plays the host's part: loads the main menu, picks level 0, and fires until both criminals fall.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Scenes.MainMenu();
        // Engine.Run takes a length in seconds, here 1, and is called before Play is pressed so
        // the main menu has run first.
        Engine.Run(1);
        Scenes.menu.PlayButtonClicked();
        Scenes.levels.LevelCardClicked(0);
        Engine.Run(0.1f);
        GpUiManager ui = Scenes.game.gpUiManager;
        Console.WriteLine("Objective: " + ui.objectiveDialogue.objectiveTextField.text);
        // The level is played only after OK is pressed on the objective dialogue.
        ui.objectiveDialogue.OkButtonClicked();
        Engine.Run(2.5f);
        Scenes.game.OnFireDown();
        // Fire stays held for at most 100 runs of 0.1, stopping early once the level complete
        // dialogue is active; the last line then reports whichever dialogue is showing, or
        // neither.
        for (int i = 0; i < 100 && !ui.levelCompleteDialogue.activeSelf; i++)
        {
            Engine.Run(0.1f);
        }
        Scenes.game.OnFireUp();
        Console.WriteLine("Enemy bar: " + ui.enemyBar.text);
        Console.WriteLine(ui.levelCompleteDialogue.activeSelf ? "Level complete dialogue shown" : ui.levelFailDialogue.activeSelf ? "Level fail dialogue shown" : "No dialogue shown");
    }
}
