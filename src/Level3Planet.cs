using System.Collections;
using UnityEngine;

/// <summary>
/// Script related to the third level, and its functionality.
/// Derrived from Level1Planet script from top to bottom.
/// </summary>
public class Level3Planet : Level1Planet
{
    /// <summary>
    /// Sets the player and camera transform component.
    /// </summary>
    protected override void CustomTransforms()
    {
        //This one uses a different official transform (in terms of position in the editor)
        playerPlanet = GameObject.Find("PlayerPlanet3").GetComponent<Transform>();
        // These scene object names are required; Find returns null for missing or inactive
        // objects.
        cameraPlanet = GameObject.Find("CameraPlanet3").GetComponent<Transform>();
    }

    /// <summary>
    /// Sets the selected level and getting statistics about the level - such as name and description.
    /// Used onMouseDown.
    /// </summary>
    /// <returns>Indicates that a variable has changed, and new positions should be found.</returns>
    protected override IEnumerator SetSelectedLevel()
    {
        // Level number 3; it must be unique among the planet scripts.
        gameManager.selectedLevel = 3;
        // Yielding a plain object makes Unity resume the coroutine on the next frame.
        yield return gameManager;
        levelSelectScript.variableChanged = true;
        // The text is set after LevelSelect has been flagged.
        ChangePlanetText();
    }

    /// <summary>
    /// Changes the text located on the level UI when a planet is clicked.
    /// </summary>
    protected override void ChangePlanetText()
    {
        // Easy difficulty is shown in green, as on levels 1, 5 and 6.
        planetName.text = "Rivet";
        planetType.text = "Coreless planet";
        planetDifficulty.text = "Easy";
        planetDifficulty.color = Color.green;
        planetDescription.text = "Rivet is the home to a race of humanoid lifeforms called Arkhans.\n\n " +
                                  "They are a peaceful tribe trying to evade the Protiak Empire's offence.\n\n" +
                                  "Save them before it is too late!";
    }
}
