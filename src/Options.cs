using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

/// <summary>
/// Options screen that reads music, SFX and vibration settings from PlayerPrefs, reflects them on
/// the sliders and toggle, and writes changes back only when SaveOptions is called.
/// </summary>
public class Options : MonoBehaviour
{
    private GameManager gameManager = null;
    private GameManagerMap gameManagerMap = null;
    private GameManagerMenu gameManagerMenu = null;
    [Header("Volume settings")]
    public float volumeMusic = -1f;
    public float volumeSFX = -1f;
    /// <summary>
    /// 1, 2 or 3 for whichever manager component was found on the "GameManager" object; stays 0
    /// when none was found, so ToggleVibration then reaches no manager.
    /// </summary>
    private int selectedGM = 0;
    public AudioMixer masterMixer;
    private Slider volumeMusicSlider;
    private Slider volumeSFXSlider;
    [Header("Graphics settings")]
    public int graphicsParticles = -1;
    private Toggle graphicsParticlesToggle;
    [Header("Other settings")]
    public int otherVibration = -1;
    private Toggle otherVibrationToggle;

    void Start()
    {
        //Checks which gamemanger is active and does different things accordingly
        //Sets the gamemanager and selected gamemanger
        if (GameObject.Find("GameManager").GetComponent<GameManager>() != null)
        {
            gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            selectedGM = 1;
        }
        else if (GameObject.Find("GameManager").GetComponent<GameManagerMap>() != null)
        {
            gameManagerMap = GameObject.Find("GameManager").GetComponent<GameManagerMap>();
            selectedGM = 2;
        }
        else if (GameObject.Find("GameManager").GetComponent<GameManagerMenu>() != null)
        {
            gameManagerMenu = GameObject.Find("GameManager").GetComponent<GameManagerMenu>();
            selectedGM = 3;
        }

        //Loads in the volume option that is saved in player prefs and sets the slider to it
        if (PlayerPrefs.HasKey("VolumeMusicOption") == false )        
        {
            // First run: the defaults are written to PlayerPrefs right away, so later GetFloat
            // calls in SaveOptions compare against a stored value.
            volumeMusic = 1.5f;
            PlayerPrefs.SetFloat("VolumeMusicOption", 1.5f);
        }
        else if (PlayerPrefs.HasKey("VolumeMusicOption") == true)
        {
            volumeMusic = PlayerPrefs.GetFloat("VolumeMusicOption");
        }
        volumeMusicSlider = GameObject.Find("VolumeMusicSlider").GetComponent<Slider>();
        volumeMusicSlider.value = volumeMusic;

        //Loads in the volume option that is saved in player prefs and sets the slider to it
        if (PlayerPrefs.HasKey("VolumeSFXOption") == false)
        {
            // SFX default is -2, unlike the music default of 1.5; both are values on the sliders'
            // scale, which is passed straight to the mixer.
            volumeSFX = -2f;
            PlayerPrefs.SetFloat("VolumeSFXOption", -2f);
        }
        else if (PlayerPrefs.HasKey("VolumeSFXOption") == true)
        {
            volumeSFX = PlayerPrefs.GetFloat("VolumeSFXOption");
        }
        volumeSFXSlider = GameObject.Find("VolumeSFXSlider").GetComponent<Slider>();
        volumeSFXSlider.value = volumeSFX;

        //Loads in the vibration option that is save din player prefs and checks the toggle to it
        if (PlayerPrefs.HasKey("OtherVibrationOption") == false)
        {
            otherVibration = 1;
            PlayerPrefs.SetInt("OtherVibrationOption", 1);
        }
        else if (PlayerPrefs.HasKey("OtherVibrationOption") == true)
        {
            otherVibration = PlayerPrefs.GetInt("OtherVibrationOption");
        }
        // The toggle's state is set in AfterInitialised, after otherVibration holds its stored or
        // default value.
        otherVibrationToggle = GameObject.Find("ToggleVibration").GetComponent<Toggle>();

        AfterInitialised();
    }

    private void AfterInitialised()
    {
        // A stored value other than 0 or 1 leaves the toggle as the scene set it.
        if (otherVibration == 1)
        {
            otherVibrationToggle.isOn = true;
        }
        else if (otherVibration == 0)
        {
            otherVibrationToggle.isOn = false;
        }
    }

    //Called when the volume slider changes
    public void VolumeMusicChanged()
    {
        // The bottom of the slider, -20, is sent to the mixer as -100 so the track goes fully
        // quiet instead of just low; any other value is passed through unchanged.
        if (volumeMusicSlider.value == -20)
        {
            masterMixer.SetFloat("MixerMusicVolume", -100); 
        }
        else
        {
            masterMixer.SetFloat("MixerMusicVolume", volumeMusicSlider.value);
        }
        // Only the field changes here; PlayerPrefs is written in SaveOptions.
        volumeMusic = volumeMusicSlider.value;
    }

    public void VolumeSFXChanged()
    {
        if (volumeSFXSlider.value == -20)
        {
            masterMixer.SetFloat("MixerSFXVolume", -100);
        }
        else
        {
            masterMixer.SetFloat("MixerSFXVolume", volumeSFXSlider.value);
        }
        volumeSFX = volumeSFXSlider.value;
    }

    //Called when the toggle vibration is pressed, switches it depending on the stage and selected GM
    public void ToggleVibration()
    {
        // Flips between 1 and 0 and mirrors the new state onto the active manager; when
        // otherVibration is neither, nothing changes.
        if (otherVibration == 1)
        {
            otherVibration = 0;
            switch (selectedGM)
            {
                case 1:
                    gameManager.vibrationEnabled = false;
                    break;
                case 2:
                    gameManagerMap.vibrationEnabled = false;
                    break;
                case 3:
                    gameManagerMenu.vibrationEnabled = false;
                    break;
            }
        }
        else if (otherVibration == 0)
        {
            otherVibration = 1;
            switch (selectedGM)
            {
                case 1:
                    gameManager.vibrationEnabled = true;
                    break;
                case 2:
                    gameManagerMap.vibrationEnabled = true;
                    break;
                case 3:
                    gameManagerMenu.vibrationEnabled = true;
                    break;
            }
        }
    }

    //Called when the main menu button is pressed, should save any option changes before loading main menu
    public void SaveOptions()
    {
        //Saving any changes to the volume option
        if (PlayerPrefs.GetFloat("VolumeMusicOption") != volumeMusic)
        {
            PlayerPrefs.SetFloat("VolumeMusicOption", volumeMusic);
        }
        //Saving any changes to the volume option
        if (PlayerPrefs.GetFloat("VolumeSFXOption") != volumeSFX)
        {
            PlayerPrefs.SetFloat("VolumeSFXOption", volumeSFX);
        }
        //Saving any changes to the vibration option
        if (PlayerPrefs.GetInt("OtherVibrationOption") != otherVibration)
        {
            PlayerPrefs.SetInt("OtherVibrationOption", otherVibration);
        }
    }
}
