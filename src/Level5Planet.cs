using System.Collections;
using UnityEngine;

/// <summary>
/// Script related to the fifth level, and its functionality.
/// Derrived from Level1Planet script from top to bottom.
/// </summary>
public class Level5Planet : Level1Planet
{
    /// <summary>
    /// Sets the player and camera transform component.
    /// </summary>
    protected override void CustomTransforms()
    {
        //This one uses a different official transform (in terms of position in the editor)
        playerPlanet = GameObject.Find("PlayerPlanet5").GetComponent<Transform>();
        // These scene names must match exactly, including the digit 5.
        cameraPlanet = GameObject.Find("CameraPlanet5").GetComponent<Transform>();
    }

    /// <summary>
    /// Sets the selected level and getting statistics about the level - such as name and description.
    /// Used onMouseDown.
    /// </summary>
    /// <returns>Indicates that a variable has changed, and new positions should be found.</returns>
    protected override IEnumerator SetSelectedLevel()
    {
        // Level number 5; it is compared with currentLevel before any zoom.
        gameManager.selectedLevel = 5;
        // Waits one frame before setting the change flag.
        yield return gameManager;
        levelSelectScript.variableChanged = true;
        // Called after variableChanged is set, matching the base order.
        ChangePlanetText();
    }

    /// <summary>
    /// Changes the text located on the level UI when a planet is clicked.
    /// </summary>
    protected override void ChangePlanetText()
    {
        // The apostrophe is part of the displayed name; the colour rule keeps Easy in green.
        planetName.text = "Jogg'Edress";
        planetType.text = "Chthonian planet";
        planetDifficulty.text = "Easy";
        planetDifficulty.color = Color.green;
        planetDescription.text = "Jogg'Edress is the only planet with no native lifeforms. " +
                                 "It has recently been seized by the Protiak Empire and used for weapons testing.\n\n" +
                                 "Liberating this planet will be essential to the downfall of the empire.";
    }
}
