using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// This script contains all of the functions to run different events bound to different buttons.

public class GameUIButtons : MonoBehaviour
{
    #region Variables
    // Script access
    private FadeInOut fadeScript;   // Fade In / Out script.

    // Canvas variables
    private GameObject waveUI;
    private GameObject scoreUI;
    private GameObject gameUI;
    private GameObject optionsMenu;
    private GameObject pauseMenu;
    private GameObject blackOverlay;

    // Game manager (vibration setting)
    private GameManager gameManager;

    // Script description
    [TextArea(6, 10)]
    public string scriptDescription = " This script provides all functionality for buttons in the game levels. This includes things like" +
        " fading in and out interfaces and scenemanagement.\n\nAuthors:\n" +
        "Alex Example, S0000000 - Lead programmer";

    // Move variables
    private bool movePause = false;     // Function: PauseMenu()
    private bool moveOptions = false;     // Function: OptionMenu
    private bool moveGame = false;    // Function: GameMenu

    // Audio
    [Header("Audio Source")]
    public AudioSource buttonSFX;

    // SFX 
    [Header("SFX")]
    public List<AudioClip> listOfSFX = new List<AudioClip>();   // A list containing all buttons SFX
                                                                // 0: Button press
                                                                // 1: Back to Menu
                                                                // 2: Back press sound
                                                                // 3: Power-up sound


    // Exit to menu variables
    private bool moveExit = false;      // Function: ExitToMenu();
    private float exitTimer = 0f;
    #endregion

    #region Built in Unity functions
    private void Start()
    {
        // Finds the game manager
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // Assigns the FadeScript from Main Camera
        fadeScript = GameObject.Find("Main Camera").GetComponent<FadeInOut>();

        waveUI = GameObject.Find("WaveUI");
        scoreUI = GameObject.Find("ScoreUI");
        gameUI = GameObject.Find("GameUI");
        optionsMenu = GameObject.Find("OptionsMenu");
        pauseMenu = GameObject.Find("PauseMenu");
        blackOverlay = GameObject.Find("BlackOverlay");

        LoadAndAssign();
    }
    private void LoadAndAssign()
    {
        #region Option Menu loader
        if (optionsMenu.activeSelf == true)
        {
            optionsMenu.GetComponent<CanvasGroup>().alpha = 0;
            optionsMenu.GetComponent<CanvasGroup>().interactable = false;
            optionsMenu.SetActive(false);
        }
        #endregion

        #region PauseMenu loader
        if (pauseMenu.activeSelf == true)
        {
            pauseMenu.GetComponent<CanvasGroup>().alpha = 0;
            pauseMenu.GetComponent<CanvasGroup>().interactable = false;
            pauseMenu.SetActive(false);
        }
        #endregion

        #region BlackOverlay loader
        if (blackOverlay.activeSelf == true)
        {
            blackOverlay.GetComponent<CanvasGroup>().alpha = 0;
            blackOverlay.GetComponent<CanvasGroup>().interactable = false;
            blackOverlay.SetActive(false);
        }
        #endregion
    }

    #region The three Main menu buttons
    public void PauseMenuPressed()
    {
        // Vibrates the device if vibration is enabled
        if (gameManager.vibrationEnabled) VibrationManager.Vibrate(10);

        // Scaled time stops at 0, so the fades and the exit timer run on unscaledDeltaTime and
        // keep moving while paused.
        Time.timeScale = 0;     // Sets the screen to pause

        // Changes the interactable value to false
        pauseMenu.GetComponent<CanvasGroup>().interactable = false;

        // Will trigger the pausemenu fade-in function in Update()
        movePause = true;

        // Sets the pausemenu UI Components to Active.
        pauseMenu.SetActive(true);

        // Sets the blackoverlay UI Components to Active
        blackOverlay.SetActive(true);

        // Fade out the other canvases
        if(waveUI.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(waveUI.GetComponent<CanvasGroup>()));
        }
        if(scoreUI.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(scoreUI.GetComponent<CanvasGroup>()));
        }
        if(gameUI.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(gameUI.GetComponent<CanvasGroup>()));
        }
        if(optionsMenu.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(optionsMenu.GetComponent<CanvasGroup>()));
        }
    }
    private void PauseMenu()
    {
        // This runs every frame while movePause is set and only starts the fades once the pause
        // menu is fully transparent; a fade-out still running on it then gives way to the fade-in.
        if(pauseMenu.GetComponent<CanvasGroup>().alpha <= 0)
        {
            // - Fades in the pause element.
            StartCoroutine(FadeInElement(pauseMenu.GetComponent<CanvasGroup>()));
            // The overlay fade-in only starts if it is not already opaque, so a second fade
            // coroutine is not stacked on the overlay.
            if(blackOverlay.GetComponent<CanvasGroup>().alpha < 1) StartCoroutine(FadeInElement(blackOverlay.GetComponent<CanvasGroup>()));

            // "Turn off" the boolean
            movePause = false;
        }
    }
    public void GameMenuPressed()
    {
        // Vibrates the device if vibration is enabled
        if (gameManager.vibrationEnabled) VibrationManager.Vibrate(10);

        // Restores normal speed before the game UI fades back in; FadeOutElement on the pause menu
        // still runs because it uses unscaled time.
        Time.timeScale = 1;     // Sets back the screen to full speed

        // Changes the interactable value of the PauseMenu to false
        pauseMenu.GetComponent<CanvasGroup>().interactable = false;

        // Plays a button SFX
        buttonSFX.clip = listOfSFX[0];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        // Will trigger the gamemenu fade-in function in Update()
        moveGame = true;

        // Sets the Gameui UI Components to Active.
        waveUI.SetActive(true);
        scoreUI.SetActive(true);
        gameUI.SetActive(true);

        // Run the fade out function on PauseMenu and OptionsMenu if they're faded in
        if (pauseMenu.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(pauseMenu.GetComponent<CanvasGroup>()));
        }
        if (optionsMenu.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(optionsMenu.GetComponent<CanvasGroup>()));
        }
        if (blackOverlay.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(blackOverlay.GetComponent<CanvasGroup>()));
        }
    }
    private void GameMenu()
    {
        // Waits until the game UI alpha reaches 0 before fading it and the score back in; the wave
        // UI is reactivated but is not faded in here.
        if (gameUI.GetComponent<CanvasGroup>().alpha <= 0)
        {
            // Fades in the Game UI
            StartCoroutine(FadeInElement(gameUI.GetComponent<CanvasGroup>()));
            StartCoroutine(FadeInElement(scoreUI.GetComponent<CanvasGroup>()));

            // "Turn off" the boolean
            moveGame = false;
        }
    }
    public void OptionsMenuPressed()
    {
        // Vibrates the device if vibration is enabled
        if (gameManager.vibrationEnabled) VibrationManager.Vibrate(10);

        // Plays a button SFX
        buttonSFX.clip = listOfSFX[0];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        // Changes the interactable value of the OptionsMenu to false
        optionsMenu.GetComponent<CanvasGroup>().interactable = false;

        // Will trigger the options fade-in function in Update()
        moveOptions = true;

        // Sets the OptionsMenu UI Components to Active.
        optionsMenu.SetActive(true);
        

        // Run the fade out function on PauseMenu if it's faded in
        if (pauseMenu.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(pauseMenu.GetComponent<CanvasGroup>()));
        }
    }
    private void OptionsMenu()
    {

        // Fades the options menu in only from fully transparent, so a fade-out still running keeps
        // control until it ends.
        if (optionsMenu.GetComponent<CanvasGroup>().alpha <= 0)
        {
            // Fades in the Options Menu
            StartCoroutine(FadeInElement(optionsMenu.GetComponent<CanvasGroup>()));

            // "Turn off" the boolean
            moveOptions = false;
        }
    }
    public void ExitToMenuPressed()
    {
        // Trigger the function ExitToMenu - the Exit timer will wait a small amount before going to the exit screen.
        moveExit = true;
        // With unscaled time, 1.5 s lets the 0.8 fade from BeginFade finish before the scene
        // changes.
        exitTimer = 1.5f;

        // Vibrates the device if vibration is enabled
        if (gameManager.vibrationEnabled) VibrationManager.Vibrate(10);

        // Changes the interactable value to false
        pauseMenu.GetComponent<CanvasGroup>().interactable = false;

        // Plays a SFX
        buttonSFX.clip = listOfSFX[1];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        // Starts a black fade in
        fadeScript.BeginFade(1, 0.8f);

    }
    private void ExitToMenu()
    {
        // StartsExitTimer
        if (exitTimer <= 0)
        {
            // Time scale is a global setting that outlives the scene load, so it is set back to 1
            // here; otherwise the menu scene would start frozen.
            Time.timeScale = 1;
            SceneManager.LoadScene("LoadingScreenMainMenu");
        }
    }
    #endregion

    #region Button SFX Functions

    public void PlayBackButtonSFX()
    {
        buttonSFX.clip = listOfSFX[2];
        buttonSFX.volume = 0.8f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }

    public void PlayNewWaveSFX()
    {
        // Indices 5 to 8 are past the four entries described above; the list needs at least nine
        // clips or these calls throw.
        buttonSFX.clip = listOfSFX[5];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }

    public void PlayPowerupSFX()
    {
        buttonSFX.clip = listOfSFX[3];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }

    public void PlayGameOverSFX()
    {
        buttonSFX.clip = listOfSFX[6];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }

    public void PlayBoss1SFX()
    {
        buttonSFX.clip = listOfSFX[7];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }

    public void PlayBoss2SFX()
    {
        buttonSFX.clip = listOfSFX[8];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }
    #endregion

    IEnumerator FadeOutElement(CanvasGroup canvasGroupOut)
    {
        // Stops once a fade-in on the same group has raised alpha since the last step.
        float lastAlpha = canvasGroupOut.alpha;
        while (canvasGroupOut.alpha > 0 && canvasGroupOut.alpha <= lastAlpha)
        {
            // Speed 3 per second: from alpha 1 the fade takes about 0.33 s, or about 20 frames at
            // 60 fps. Alpha may overshoot below 0, which CanvasGroup clamps.
            canvasGroupOut.alpha -= Time.unscaledDeltaTime * 3;
            lastAlpha = canvasGroupOut.alpha;
            yield return null;
        }

        // Changes it's interactable value to false
        canvasGroupOut.interactable = false;

        // Make the canvas group deactive
        if (canvasGroupOut.alpha <= 0) canvasGroupOut.gameObject.SetActive(false);
    }

    IEnumerator FadeInElement(CanvasGroup canvasGroupIn)
    {
        // Stops once a fade-out on the same group has lowered alpha since the last step, so the
        // two coroutines never fight over one group.
        float lastAlpha = canvasGroupIn.alpha;
        while (canvasGroupIn.alpha < 1 && canvasGroupIn.alpha >= lastAlpha)
        {
            canvasGroupIn.alpha += Time.unscaledDeltaTime * 3;
            lastAlpha = canvasGroupIn.alpha;
            yield return null;
        }

        // Changes it's interactable value to true once fully faded in
        if (canvasGroupIn.alpha >= 1) canvasGroupIn.interactable = true;
    }


    /// <summary>
    /// This counts down after the menu checks in Update, so ExitToMenu sees the value from the
    /// previous frame.
    /// </summary>
    private void Timers()
    {
        // ExitToMenu
        if (exitTimer > 0) exitTimer -= Time.unscaledDeltaTime;
    }
    #endregion
    /// <summary>
    /// The flags are checked every frame because each fade-in waits until the matching fade-out has
    /// brought alpha to 0.
    /// </summary>
    private void Update()
    {
        #region Menu checks

        // Check if the PauseMenu button has been clicked
        if (movePause) PauseMenu();

        // Check if the GameMenuButton in OptionsMenu has been clicked
        if (moveGame) GameMenu();

        // Check if the OptionsMenu Button has been clicked
        if (moveOptions) OptionsMenu();

        // Check if the ExitMenu Button has been clicked
        if (moveExit) ExitToMenu();
#endregion
        Timers();

    }
}
