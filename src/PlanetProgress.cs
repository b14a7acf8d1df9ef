/*
 * Spawns a planet prefab at one of two listOfPos transforms and sets the matching background
 * sprite, both chosen by the saved "currentLevel". Level 0 or a missing key gives a random planet.
 * Levels 1 to 6 and 8 use fixed entries. Level 7 spawns no planet and plays the asteroid
 * particles. Any other value falls back to a random planet.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlanetProgress : MonoBehaviour
{
    public SpriteRenderer background;

    [Header("Particle systems")]
    public ParticleSystem particleAsteroid1;
    public ParticleSystem particleAsteroid2;
    [Header("Planet prefabs")]
    public List<GameObject> listOfPlanets = new List<GameObject>();
    [Header("Planet prefabs")]
    public List<Transform> listOfPos = new List<Transform>();
    [Header("Backgrounds")]
    public List<Sprite> listOfBGs = new List<Sprite>();

    private void Start()
    {
        Transform pos;
        // Random.Range with int arguments excludes the maximum, so this is 0 to 7 and both lists
        // need at least eight entries.
        int randomPlanet = Random.Range(0, 8);
        // Gives 1 or 2, which picks listOfPos[0] or listOfPos[1].
        int randomPosition = Random.Range(1, 3);
        int currentLevel = 0;

        if (randomPosition == 1)
        {
            pos = listOfPos[0];
        }
        else if (randomPosition == 2)
        {
            pos = listOfPos[1];
        }
        else
        {
            // Keeps pos definitely assigned for the compiler.
            pos = listOfPos[0];
        }

        //Checks what level your on and changes the background
        if (PlayerPrefs.HasKey("currentLevel"))
        {
            // Without the key the level stays 0, which gives a random planet.
            currentLevel = PlayerPrefs.GetInt("currentLevel");
        }

        switch (currentLevel)
        {
            case 0:
                Instantiate(listOfPlanets[randomPlanet], pos.position, listOfPlanets[randomPlanet].transform.rotation);
                background.sprite = listOfBGs[randomPlanet];
                break;
            // Levels 1 to 6 use index level minus one, so level 3 uses element 2.
            case 1:
                Instantiate(listOfPlanets[0], pos.position, listOfPlanets[0].transform.rotation);
                background.sprite = listOfBGs[0];
                break;
            case 2:
                Instantiate(listOfPlanets[1], pos.position, listOfPlanets[1].transform.rotation);
                background.sprite = listOfBGs[1];
                break;
            case 3:
                Instantiate(listOfPlanets[2], pos.position, listOfPlanets[2].transform.rotation);
                background.sprite = listOfBGs[2];
                break;
            case 4:
                Instantiate(listOfPlanets[3], pos.position, listOfPlanets[3].transform.rotation);
                background.sprite = listOfBGs[3];
                break;
            case 5:
                Instantiate(listOfPlanets[4], pos.position, listOfPlanets[4].transform.rotation);
                background.sprite = listOfBGs[4];
                break;
            case 6:
                Instantiate(listOfPlanets[5], pos.position, listOfPlanets[5].transform.rotation);
                background.sprite = listOfBGs[5];
                break;
            // Only background 0 is set and no planet is created.
            case 7:
                //tells the asteroids to play
                particleAsteroid1.Play();
                particleAsteroid2.Play();
                background.sprite = listOfBGs[0];
                break;
            // Level 8 uses element 7, so no fixed level uses element 6.
            case 8:
                Instantiate(listOfPlanets[7], pos.position, listOfPlanets[7].transform.rotation);
                background.sprite = listOfBGs[7];
                break;
            // Covers negative levels and levels above 8.
            default:
                Instantiate(listOfPlanets[randomPlanet], pos.position, listOfPlanets[0].transform.rotation);
                background.sprite = listOfBGs[randomPlanet];
                break;
        }
    }
}
