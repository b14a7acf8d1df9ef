using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelPlayButton : MonoBehaviour
{
    private GameManagerMap gameManager;
    int selectedLevel = 0;

    private FadeInMusic fadeMusic;

    private Camera mainCamera;

    // List of sound effects
    public List<AudioClip> listOfSFX = new List<AudioClip>();

    public AudioSource buttonSFX;

    [TextArea(6, 10)]
    public string scriptDescription =
        "This script provides the functionality for the play button. It is its separate script so that it can be easily disabled and enabled.\nAuthors:\nAlex Example, S0000000 - Lead programmer";

    // Start is called before the first frame update
    void Start()
    {
        // Find the game manager.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerMap>();

        // Find the Main Camera
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        // Find the Fade Music Script
        fadeMusic = GameObject.Find("AudioManager").GetComponent<FadeInMusic>();
    }

    IEnumerator LoadNextLevel()
    {
        selectedLevel = gameManager.selectedLevel;

        // Yielding a plain value waits one frame before the level is saved.
        yield return selectedLevel;

        // Anything reading the level back must use this exact key.
        PlayerPrefs.SetInt("selectedLevel", selectedLevel);
                            
        mainCamera.GetComponent<FadeInOut>().BeginFade(1, 1f);

        yield return new WaitForSeconds(0.8f);

        SceneManager.LoadScene("LoadingScreenGameLevel");
    }

    public void PlayButtonPressed()
    {
        // This function is called when the PLAY button is pressed
        // on the level selection map. It will load the scene and load the next level.

        // Vibration
        if ((gameManager.vibrationEnabled))
            VibrationManager.Vibrate(10);

        // SFX
        buttonSFX.clip = listOfSFX[1];
        buttonSFX.volume = 0.3f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        // Fade out MAP Music
        fadeMusic.FadeOutClicked();

        // Disable the button
        GetComponent<Button>().interactable = false;

        // The string must match the coroutine's method name; a rename is not caught at compile
        // time.
        StartCoroutine("LoadNextLevel");
    }
}
