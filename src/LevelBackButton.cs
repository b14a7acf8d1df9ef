/*
 * Plays a click sound and then calls the back handler on whichever level object matches the map's
 * selected level. Start caches the GameManagerMap from the object named "GameManager", so
 * ButtonBackPressed needs Start to have run first. Each press also switches off this object's
 * Button, and nothing here switches it back on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelBackButton : MonoBehaviour
{
    private GameManagerMap gameManager;
    private int selectedLevel;
    private GameObject selectedPlanet;

    // List of sound effects
    public List<AudioClip> listOfSFX = new List<AudioClip>();

    // SFX
    public AudioSource buttonSFX;

    [TextArea(6, 10)]
    public string scriptDescription =
        "Because the planets have separate scripts, this script initiates calls for the back button based on the currently selected level.\n\nAuthors:\nAlex Example, S0000000 - Lead programmer";

    void Start()
    {
        // Set the GameManager
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerMap>();
    }

    public void ButtonBackPressed()
    {
        // SFX
        buttonSFX.clip = listOfSFX[0];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        // Disable the button
        GetComponent<Button>().interactable = false;

        // Read on every press, because the selection can change after Start.
        selectedLevel = gameManager.selectedLevel;

        // Planet 1
        if (selectedLevel == 1)
        {
            GameObject.Find("Planet1").GetComponent<Level1Planet>().GoBackButton();
        }

        // Planet 2
        else if (selectedLevel == 2)
        {
            GameObject.Find("Planet2").GetComponent<Level2Planet>().GoBackButton();
        }

        // Planet 3
        else if (selectedLevel == 3)
        {
            GameObject.Find("Planet3").GetComponent<Level3Planet>().GoBackButton();
        }

        // Planet 4
        else if (selectedLevel == 4)
        {
            GameObject.Find("Planet4").GetComponent<Level4Planet>().GoBackButton();
        }

        // Planet 5
        else if (selectedLevel == 5)
        {
            GameObject.Find("Planet5").GetComponent<Level5Planet>().GoBackButton();
        }

        // Planet 6
        else if (selectedLevel == 6)
        {
            GameObject.Find("Planet6").GetComponent<Level6Planet>().GoBackButton();
        }

        // Asteroid field
        else if (selectedLevel == 7)
        {
            // Levels 7 and 8 are found by scene object names rather than the PlanetN pattern.
            GameObject.Find("AsteroidField").GetComponent<Level7AsteroidField>().GoBackButton();
        }
        
        // Boss
        else if (selectedLevel == 8)
        {
            GameObject.Find("Boss").GetComponent<Level8Boss>().GoBackButton();
        }
    }
}
