using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Checks on the game over screen whether the device can vibrate and whether vibration is enabled in the options.
/// </summary>
public class GameManagerGameOver : MonoBehaviour
{
	[Header("Device")]
	[ReadOnly]
	public bool deviceHasVibration;
	[ReadOnly]
	public bool vibrationEnabled;
	[Header("Options")]
	[ReadOnly]
	public bool optionsVibrationEnabled;

	// Use this for initialization
	void Start ()
	{
		deviceHasVibration = VibrationManager.HasVibrator();
		// GetInt returns 0 when the key has never been saved, so vibration counts as off until the
		// option stores 1.
		if (PlayerPrefs.GetInt("OtherVibrationOption") == 1)
			optionsVibrationEnabled = true;
		else
			optionsVibrationEnabled = false;
		
		// Only ever sets this to true; if either check fails, the field keeps its existing value.
		if (deviceHasVibration == true && optionsVibrationEnabled == true)
			vibrationEnabled = true;
	}
}
