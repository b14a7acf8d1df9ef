/*
 * Reads vibration support, the stored vibration option and whether a save exists once at start,
 * and keeps them as flags that the menu buttons read later.
 */
using UnityEngine;

public class GameManagerMenu : MonoBehaviour {
    [Header("Device")]
    [ReadOnly]
    public bool deviceHasVibration;
    [ReadOnly]
    public bool vibrationEnabled;

    [Header("Options")]
    [ReadOnly]
    public bool optionsVibrationEnabled;

    [Header("System")]
    [ReadOnly]
    public bool saveExists;

    // Use this for initialization
    void Start ()
    {

        //Device
        deviceHasVibration = VibrationManager.HasVibrator();
        if(PlayerPrefs.GetInt("OtherVibrationOption") == 1)
            optionsVibrationEnabled = true;
        else
            optionsVibrationEnabled = false;


        // Only turns vibration on; if either check fails the field keeps the value it already had.
        if(deviceHasVibration && optionsVibrationEnabled)
            vibrationEnabled = true;

        //System
        if(PlayerPrefs.GetInt("saveExists") == 1)
            saveExists = true;
        else
            saveExists = false;
    }
}
