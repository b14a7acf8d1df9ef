using System.Collections;
using UnityEngine;

/// <summary>
/// Script related to the seventh level, and its functionality.
/// Derrived from Level1Planet script from top to bottom.
/// </summary>
public class Level7AsteroidField : Level1Planet
{
    /// <summary>
    /// Sets the player and camera transform component.
    /// </summary>
    protected override void CustomTransforms()
    {
        //This one uses a different official transform (in terms of position in the editor)
        playerPlanet = GameObject.Find("PlayerAsteroidField").GetComponent<Transform>();
        // This level's anchors are named by field rather than by number, unlike levels 1 to 6.
        cameraPlanet = GameObject.Find("CameraAsteroidField").GetComponent<Transform>();
    }

    /// <summary>
    /// Sets the selected level and getting statistics about the level - such as name and description.
    /// Used onMouseDown.
    /// </summary>
    /// <returns>Indicates that a variable has changed, and new positions should be found.</returns>
    protected override IEnumerator SetSelectedLevel()
    {
        // Level number 7, even though no number appears in the object names.
        gameManager.selectedLevel = 7;
        // Waits one frame before the change flag is set.
        yield return gameManager;
        levelSelectScript.variableChanged = true;
        // Text follows the flag, matching the base order.
        ChangePlanetText();
    }

    /// <summary>
    /// Changes the text located on the level UI when a planet is clicked.
    /// </summary>
    protected override void ChangePlanetText()
    {
        planetName.text = "Ceres";
        planetType.text = "Asteroid field";
        planetDifficulty.text = "Medium";
        // Medium difficulty: yellow (1, 0.92, 0.016) ÷ 3 plus red gives about (1.33, 0.31, 0.005),
        // shown as orange with red clamped at 1.
        planetDifficulty.color = Color.yellow / 3 + Color.red;
        planetDescription.text = "The Protaki general has hidden behind an asteroid belt, that coward! \n\n" +
                                  "There's no other way, you have to fight your way through it. Dodge the asteroids as best you can, your enemies will be doing the same. \n\n" +
                                  "Brace for impact!";
    }
}
