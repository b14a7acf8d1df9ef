using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerMap : MonoBehaviour
{
    // The map scene was created completely separate from the game scene, which means managing the progression
    // between the levels requires the use of player pref calls.
    // The map screen uses a second game manager to prevent conflict between the map scene and game scene scripts.
    [Header("Device")]
    [ReadOnly] public bool deviceHasVibration;
    [ReadOnly] public bool vibrationEnabled;

    [Header("List which contains all the planets")]
    public static List<GameObject> listOfPlanets;
    private LevelSelect levelSelectScript;
    private FadeInOut fadeScript;

    [TextArea(6, 10)]
    public string scriptDescription = "This is the GameManager script for the map screen. Variables that see frequent use are stored and" +
        " updated here for easy access.\n" +
        "\n" +
        "Authors:\n" + "Alex Sample, X0000000 - Lead programmer";

    [Header("Level tier unlocked")]
    public int currentLevel = 0;
    [Header("Level currently selected on map")]
    [ReadOnly] public int selectedLevel = 0;

    [Header("Variables")]
    [ReadOnly] public bool isChangingLevel = false;
    [ReadOnly] public float levelChangeTimer = 0;
    [ReadOnly] public int newGame = 0;
    [ReadOnly] public bool cameraZoomedIn = false;

    // Start is called before the first frame update
    void Start()
    {
        // Keep the shadow distance short
        QualitySettings.shadowDistance = 10;

        levelSelectScript = GetComponent<LevelSelect>();
        fadeScript = GameObject.Find("Main Camera").GetComponent<FadeInOut>();

        // The list is static and rebuilt on every Start, so reloading the scene never leaves stale
        // or duplicate planet entries from an earlier load.
        listOfPlanets = new List<GameObject>();

        deviceHasVibration = VibrationManager.HasVibrator();
        if (deviceHasVibration && PlayerPrefs.GetInt("OtherVibrationOption") == 1) vibrationEnabled = true;

        // Retrieve new game status
        newGame = PlayerPrefs.GetInt("newGame");

        // Retrieve current level (if new game is zero)
        if(newGame == 0)
        {
            currentLevel = PlayerPrefs.GetInt("currentLevel");
        }
        else if (newGame == 1) // reset selected level if new game is true
        {
            // A new game clears the saved tier and selection and sets newGame back to 0, so the
            // next load of this scene reads progress normally instead of resetting again.
            PlayerPrefs.SetInt("selectedLevel", 0);
            PlayerPrefs.SetInt("newGame", 0);
            PlayerPrefs.SetInt("currentLevel", 0);
        }

        // Add all planets to level list
        listOfPlanets.Add(GameObject.Find("Planet1"));
        listOfPlanets.Add(GameObject.Find("Planet2"));
        listOfPlanets.Add(GameObject.Find("Planet3"));
        listOfPlanets.Add(GameObject.Find("Planet4"));
        listOfPlanets.Add(GameObject.Find("Planet5"));
        listOfPlanets.Add(GameObject.Find("Planet6"));
        listOfPlanets.Add(GameObject.Find("AsteroidField"));
        listOfPlanets.Add(GameObject.Find("Boss"));
    }

    // Update is called once per frame
    void Update()
    {
        // Update timer for changing levels
        if (levelChangeTimer >= 0) levelChangeTimer -= Time.deltaTime;
    }
}
