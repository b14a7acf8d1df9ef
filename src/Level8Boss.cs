using System.Collections;
using UnityEngine;

/// <summary>
/// Script related to the final level, and its functionality.
/// Derrived from Level1Planet script from top to bottom.
/// </summary>
public class Level8Boss : Level1Planet {

    /// <summary>
    /// Sets the player and camera transform component.
    /// </summary>
    protected override void CustomTransforms()
    {
        //This one uses a different official transform (in terms of position in the editor)
        playerPlanet = GameObject.Find("PlayerBossLevel").GetComponent<Transform>();
        // The boss anchors use their own names; they must exist in the scene.
        cameraPlanet = GameObject.Find("CameraBossLevel").GetComponent<Transform>();
    }

    /// <summary>
    /// Sets the selected level and getting statistics about the level - such as name and description.
    /// Used onMouseDown.
    /// </summary>
    /// <returns>Indicates that a variable has changed, and new positions should be found.</returns>
    protected override IEnumerator SetSelectedLevel()
    {
        // Level number 8 is the last one; no script sets a higher number.
        gameManager.selectedLevel = 8;
        // Waits one frame before LevelSelect is flagged.
        yield return gameManager;
        levelSelectScript.variableChanged = true;
        // Text is filled after the flag, as in the other levels.
        ChangePlanetText();
    }

    /// <summary>
    /// Changes the text located on the level UI when a planet is clicked.
    /// </summary>
    protected override void ChangePlanetText()
    {
        // Hard difficulty is shown in red; the type label "Sun" marks the boss level.
        planetName.text = "Apollo";
        planetType.text = "Sun";
        planetDifficulty.text = "Hard";
        planetDifficulty.color = Color.red;
        planetDescription.text = "This is it, the last stand. \n\n" +
                                  "You'll have to face the general head on, in uncharted territory. \n\n" + 
                                  "This is his last hiding place. Destroy him here, and watch as his empire crumbles.";
    }
}
