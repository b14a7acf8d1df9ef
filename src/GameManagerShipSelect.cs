using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the ship-select state that ShipSelectButtons writes to PlayerPrefs when a button is
/// pressed.
/// </summary>
public class GameManagerShipSelect : MonoBehaviour
{
    [Header("Device")]
    [ReadOnly]
    public bool deviceHasVibration;
    [ReadOnly]
    public bool vibrationEnabled;
    [Header("Options")]
    [ReadOnly]
    public bool optionsVibrationEnabled;
    [Header("Ship selection")]
    [ReadOnly]
    public int selectedShip = 1;
    [ReadOnly]
    public int selectedSkin = 1;
    [ReadOnly]
    public int upgradeCurrency = 0;
    [Header("Unlocks")]
    [ReadOnly]
    public bool skin1Unlocked = true;
    [ReadOnly]
    public bool skin2Unlocked = false;
    [ReadOnly]
    public bool skin3Unlocked = false;
    [ReadOnly]
    public bool skin4Unlocked = false;
    [ReadOnly]
    public bool skin5Unlocked = false;

    private void Start()
    {
        //Sets some basic values the device should need
        QualitySettings.shadowDistance = 100f;

        //looks at what devices' capabilities and checks what the options are
        deviceHasVibration = VibrationManager.HasVibrator();
        // A missing key reads as 0, so vibration counts as off until the options screen has saved
        // a value.
        if (PlayerPrefs.GetInt("OtherVibrationOption") == 1)
        {
            optionsVibrationEnabled = true;
        }
        else
        {
            optionsVibrationEnabled = false;
        }

        //checks if both the device can and the option is turned on
        if ((deviceHasVibration == true) && (optionsVibrationEnabled == true))
        {
            // Vibration is enabled only when the device has a vibrator and the option is on;
            // otherwise it keeps its default of false.
            vibrationEnabled = true;
        }
    }
}
