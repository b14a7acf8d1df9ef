using UnityEngine;
using System.Collections;

/// <summary>
/// Script related to the sixth level, and its functionality.
/// Derrived from Level1Planet script from top to bottom.
/// </summary>
public class Level6Planet : Level1Planet
{
    /// <summary>
    /// Sets the player and camera transform component.
    /// </summary>
    protected override void CustomTransforms()
    {
        //This one uses a different official transform (in terms of position in the editor)
        playerPlanet = GameObject.Find("PlayerPlanet6").GetComponent<Transform>();
        // These scene names must match exactly, including the digit 6.
        cameraPlanet = GameObject.Find("CameraPlanet6").GetComponent<Transform>();
    }

    /// <summary>
    /// Sets the selected level and getting statistics about the level - such as name and description.
    /// Used onMouseDown.
    /// </summary>
    /// <returns>Indicates that a variable has changed, and new positions should be found.</returns>
    protected override IEnumerator SetSelectedLevel()
    {
        // Level number 6; it is compared with currentLevel before any zoom.
        gameManager.selectedLevel = 6;
        // Waits one frame before LevelSelect is notified.
        yield return gameManager;
        levelSelectScript.variableChanged = true;
        // Text is set last, after the change flag, as in the base class.
        ChangePlanetText();
    }

    /// <summary>
    /// Changes the text located on the level UI when a planet is clicked.
    /// </summary>
    protected override void ChangePlanetText()
    {
        // Easy difficulty is shown in green; the description has two paragraphs only.
        planetName.text = "Orbita";
        planetType.text = "Crafted planet";
        planetDifficulty.text = "Easy";
        planetDifficulty.color = Color.green;
        planetDescription.text = "Orbita is an artificially constructed planet, made by the bug-like race of the Incoo'Batours.\n\n" +
                                  "They are a mysterious race, known only for their eccentric behaviour in the Galaxy Peace Council meetings.";
    }
}
