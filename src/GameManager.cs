/*
 * Holds level state that other scripts read, and on Start loads lives, vibration and difficulty
 * from PlayerPrefs. Vibration is enabled only when the device reports a vibrator and the stored
 * option equals 1. hardMode follows selectedLevel: 2 and 4 turn it on, and every other value, a
 * missing key included, turns it off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [ReadOnly]
    public Vector3 currentPlayerPosition;
    [ReadOnly]
    public int playerLives;

    [Header("Options")]
    [ReadOnly]
    public bool optionsVibrationEnabled;

    [Header("Device")]
    [ReadOnly]
    public bool deviceHasVibration;

    [ReadOnly]
    public bool vibrationEnabled;
    
    [TextArea(6, 10)]
    public string scriptDescription = "The GameManager for all the levels. This script primarily stores variables that need to be accessed by multiple scripts, instead of making everything global."
                                    + "\n\nAuthors:\nSam Example, S0000000 - Lead programmer";
                                    
    [Header("Player variables")]
    public bool controlsEnabled = true;

    [Header("Player damage")]
    public bool godMode = false;
    [ReadOnly]
    public bool shieldActive = false;
    [ReadOnly]
    public float timeBeforePlayerCanTakeDamage = 0;

    [Header("Level variables")]
    [ReadOnly]
    public int currentWave = 1;
    [ReadOnly]
    public bool isTutorial = false;
    [ReadOnly]
    public bool levelComplete = false;

    [ReadOnly]
    public bool hardMode = true;
    int selectedLevel = 0;

	void Start()
	{
		// GetInt returns 0 for a key that was never saved, so a fresh install starts with zero
		// lives here.
		playerLives = PlayerPrefs.GetInt("playerLives");
		
		deviceHasVibration = VibrationManager.HasVibrator();
		
		if(PlayerPrefs.GetInt("OtherVibrationOption") == 1)
			optionsVibrationEnabled = true;
		else
			optionsVibrationEnabled = false;
		
		if(deviceHasVibration == true && optionsVibrationEnabled == true)
			vibrationEnabled = true;
			
		selectedLevel = PlayerPrefs.GetInt("selectedLevel");

        if(selectedLevel == 1) //normal lvl1
        {
            hardMode = false;
        }
        else if (selectedLevel == 2) //hard lvl1
        {
            hardMode = true;
        }
        else if (selectedLevel == 3) //Normal lvl2
        {
            hardMode = false;
        }
        else if (selectedLevel == 4) //Hard lvl2
        {
            hardMode = true;
        }
        else if (selectedLevel == 5) //normal lvl3
        {
            hardMode = false;
        }
        else if (selectedLevel == 6) //normal lvl4
        {
            hardMode = false;
        }
        else
            hardMode = false;
    }
}
