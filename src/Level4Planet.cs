using System.Collections;
using UnityEngine;

/// <summary>
/// Script related to the fourth level, and its functionality.
/// Derrived from Level1Planet script from top to bottom.
/// </summary>
public class Level4Planet : Level1Planet
{
    /// <summary>
    /// Sets the player and camera transform component.
    /// </summary>
    protected override void CustomTransforms()
    {
        //This one uses a different official transform (in terms of position in the editor)
        playerPlanet = GameObject.Find("PlayerPlanet4").GetComponent<Transform>();
        // These scene names must match exactly, including the digit 4.
        cameraPlanet = GameObject.Find("CameraPlanet4").GetComponent<Transform>();
    }

    /// <summary>
    /// Sets the selected level and getting statistics about the level - such as name and description.
    /// Used onMouseDown.
    /// </summary>
    /// <returns>Indicates that a variable has changed, and new positions should be found.</returns>
    protected override IEnumerator SetSelectedLevel()
    {
        // Level number 4; it is compared with currentLevel before any zoom.
        gameManager.selectedLevel = 4;
        // Gives the game manager one frame before LevelSelect is notified.
        yield return gameManager;
        levelSelectScript.variableChanged = true;
        // Text is filled only after the one-frame wait.
        ChangePlanetText();
    }

    /// <summary>
    /// Changes the text located on the level UI when a planet is clicked.
    /// </summary>
    protected override void ChangePlanetText()
    {
        // Hard difficulty is shown in red, following the base colour rule.
        planetName.text = "Pavonis";
        planetType.text = "Rogue planet";
        planetDifficulty.text = "Hard";
        planetDifficulty.color = Color.red;
        planetDescription.text = "Being the closest planet to the Protiak Empire's carrier, Pavonis was the first planet " +
                                 "in the Protonite Galaxy to be occupied.\n\n" +
                                 "Destroy its armaments to grant the rebel fleet access to the Protiak Empire's last line of defense.";
    }
}
