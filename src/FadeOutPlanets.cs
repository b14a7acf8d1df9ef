/*
 * Finds six planets, an asteroid field and a boss object by scene name at start and keeps the
 * eight references in a list; Update does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class FadeOutPlanets : MonoBehaviour {
    [TextArea(6, 10)]
    public string scriptDescription = "Initially, the game was supposed to have 2D sprites on the map screen instead of 3D models."
                                    + " " + "This idea was scrapped, and so this script has gone unused." + "\n\n" +

                                    "Authors:" + "\n" +
                                    "Jordan Vale, K0000000 - Lead programmer";

    GameObject planet1, planet2, planet3, planet4, planet5, planet6, asteroidField, bossLevel;

    List<GameObject> planets = new List<GameObject>();


    // Use this for initialization
    void Start () {

        // GameObject.Find returns null for a missing or inactive object, and that null is still
        // added below, so each slot keeps its index.
        planet1 = GameObject.Find("Planet1");
        planet2 = GameObject.Find("Planet2");
        planet3 = GameObject.Find("Planet3");
        planet4 = GameObject.Find("Planet4");
        planet5 = GameObject.Find("Planet5");
        planet6 = GameObject.Find("Planet6");
        asteroidField = GameObject.Find("AsteroidField");
        bossLevel = GameObject.Find("Boss");

        // List order sets the indexes: planets at 0 to 5, asteroid field at 6, boss at 7.
        planets.Add(planet1);
        planets.Add(planet2);
        planets.Add(planet3);
        planets.Add(planet4);
        planets.Add(planet5);
        planets.Add(planet6);
        planets.Add(asteroidField);
        planets.Add(bossLevel);

    }
	
	// Update is called once per frame
	void Update () {
	}

}
