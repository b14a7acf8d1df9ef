/*
 * Handles the ship-select scene's buttons. Start finds the game manager, music fader, camera and
 * buttons by exact object name, and every handler depends on those references. Play and back each
 * vibrate if enabled, play a click, fade the music, disable their button and write the selection,
 * unlocks and currency to PlayerPrefs. Each then starts a coroutine that fades the camera and
 * loads a loading scene after one second. The other methods play sounds from listOfSFX.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class ShipSelectButtons : MonoBehaviour
{
    private GameManagerShipSelect gameManager;
    private FadeInMusic fadeMusic;
    private Camera mainCamera;
    [Header("Audio Source")]
    public AudioSource buttonSFX;
    private Button playButton;
    private Button backButton;
    private Button tutorialButton;
    [Header("SFX")]
    public List<AudioClip> listOfSFX = new List<AudioClip>();

    private void Start()
    {
        //Sets the gamemanager and some other things that need to be done at the start of the scene
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerShipSelect>();
        fadeMusic = GameObject.Find("AudioManager").GetComponent<FadeInMusic>();
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        playButton = GameObject.Find("ButtonPlayLevel").GetComponent<Button>();
        backButton = GameObject.Find("ButtonBack").GetComponent<Button>();
    }

    IEnumerator LoadNextLevel()
    {
        //To fade out
        mainCamera.GetComponent<FadeInOut>().BeginFade(1, 1f);
        // Waits the same one second passed to BeginFade before the scene switches.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("LoadingScreenMap");
        yield return null;
    }

    IEnumerator LoadTutorial()
    {
        //To fade out
        mainCamera.GetComponent<FadeInOut>().BeginFade(1, 1f);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("LoadingScreenTutorial");
        yield return null;
    }

    //called when the play button is pressed
    public void PlayButtonPressed()
    {
        if (gameManager.vibrationEnabled == true)
        {
            VibrationManager.Vibrate(10);
        }

        // The indexes used here and below reach 4, so listOfSFX needs at least five clips.
        buttonSFX.clip = listOfSFX[1];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();
        fadeMusic.FadeOutClicked();
        // Blocks repeat presses from starting a second load, and EnableButtonPlay undoes this.
        playButton.interactable = false;
        int cache;
        cache = gameManager.selectedShip;
        PlayerPrefs.SetInt("shipSelected", cache);
        cache = gameManager.selectedSkin;
        PlayerPrefs.SetInt("skinSelected", cache);
        // Only unlocked skins write 1, and a locked skin never writes 0, so stored unlocks are not
        // cleared.
        if (gameManager.skin1Unlocked == true)
        {
            PlayerPrefs.SetInt("skin1Unlocked", 1);
        }
        if (gameManager.skin2Unlocked == true)
        {
            PlayerPrefs.SetInt("skin2Unlocked", 1);
        }
        if (gameManager.skin3Unlocked == true)
        {
            PlayerPrefs.SetInt("skin3Unlocked", 1);
        }
        if (gameManager.skin4Unlocked == true)
        {
            PlayerPrefs.SetInt("skin4Unlocked", 1);
        }
        if (gameManager.skin5Unlocked == true)
        {
            PlayerPrefs.SetInt("skin5Unlocked", 1);
        }
        cache = gameManager.upgradeCurrency;
        PlayerPrefs.SetInt("upgradeCurrency", cache);
        // Started by name, so the string must match the method name.
        StartCoroutine("LoadNextLevel");
    }

    public void EnableButtonPlay()
    {
        playButton.interactable = true;
    }

    public void EnableBackButton()
    {
        backButton.interactable = true;
    }

    //called when the main menu button is pressed
    public void BackClickedMainMenu()
    {
        if (gameManager.vibrationEnabled == true)
        {
            VibrationManager.Vibrate(10);
        }

        // Disabled before anything else so a second click cannot save again and reload.
        backButton.interactable = false;
        buttonSFX.clip = listOfSFX[1];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();
        int cache;
        cache = gameManager.selectedShip;
        PlayerPrefs.SetInt("shipSelected", cache);
        fadeMusic.FadeOutClicked();
        cache = gameManager.selectedSkin;
        PlayerPrefs.SetInt("skinSelected", cache);
        if (gameManager.skin1Unlocked == true)
        {
            PlayerPrefs.SetInt("skin1Unlocked", 1);
        }
        if (gameManager.skin2Unlocked == true)
        {
            PlayerPrefs.SetInt("skin2Unlocked", 1);
        }
        if (gameManager.skin3Unlocked == true)
        {
            PlayerPrefs.SetInt("skin3Unlocked", 1);
        }
        if (gameManager.skin4Unlocked == true)
        {
            PlayerPrefs.SetInt("skin4Unlocked", 1);
        }
        if (gameManager.skin5Unlocked == true)
        {
            PlayerPrefs.SetInt("skin5Unlocked", 1);
        }
        cache = gameManager.upgradeCurrency;
        PlayerPrefs.SetInt("upgradeCurrency", cache);
        // The string must match the BackMainMenu method name.
        StartCoroutine("BackMainMenu");
    }

    IEnumerator BackMainMenu()
    {
        //To fade out
        mainCamera.GetComponent<FadeInOut>().BeginFade(1, 1f);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("LoadingScreenMainMenu");
    }

    /// <summary>
    /// Pitch is set only in the play and back handlers, so these sounds keep whatever pitch was
    /// last set.
    /// </summary>
    public void PlaySkinSFX()
    {
        buttonSFX.clip = listOfSFX[3];
        buttonSFX.volume = 0.5f;
        buttonSFX.Play();
    }

    public void PlayBuySFX()
    {
        buttonSFX.clip = listOfSFX[4];
        buttonSFX.volume = 0.5f;
        buttonSFX.Play();
    }

    public void PlayBackSFX()
    {
        buttonSFX.clip = listOfSFX[2];
        buttonSFX.volume = 0.8f;
        buttonSFX.Play();
    }
}
