using System.Collections;
using UnityEngine;

/// <summary>
/// Script related to the second level, and its functionality.
/// Derrived from Level1Planet script from top to bottom.
/// </summary>
public class Level2Planet : Level1Planet
{
    /// <summary>
    /// Sets the player and camera transform component.
    /// </summary>
    protected override void CustomTransforms()
    {
        //This one uses a different official transform (in terms of position in the editor)
        playerPlanet = GameObject.Find("PlayerPlanet2").GetComponent<Transform>();
        // These object names must exist in the scene, or Start throws.
        cameraPlanet = GameObject.Find("CameraPlanet2").GetComponent<Transform>();
    }

    /// <summary>
    /// Sets the selected level and getting statistics about the level - such as name and description.
    /// Used onMouseDown.
    /// </summary>
    /// <returns>Indicates that a variable has changed, and new positions should be found.</returns>
    protected override IEnumerator SetSelectedLevel()
    {
        // Level number 2 is what LevelSelect and Update compare against.
        gameManager.selectedLevel = 2;
        // Waits one frame, as in the base class, before flagging the change.
        yield return gameManager;
        levelSelectScript.variableChanged = true;
        // Runs after the one-frame wait so the text matches the stored level.
        ChangePlanetText();
    }

    /// <summary>
    /// Changes the text located on the level UI when a planet is clicked.
    /// </summary>
    protected override void ChangePlanetText()
    {
        // Hard levels use red, matching the base colour rule.
        planetName.text = "Bellatan";
        planetType.text = "Gas planet";
        planetDifficulty.text = "Hard";
        planetDifficulty.color = Color.red;
        planetDescription.text = "Bellatan is an unstable planet controlled by the Argyrian pirate faction.\n\n" +
                                  "It was recently annexed by The Protiak Empire. \n\n" +
                                  "Pirate scum or not, you have to free them from the invaders.";
    }
}
