using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the level-selection map screen. Panels are shown and hidden by fading their CanvasGroup
/// alpha and toggling active state. The result panel and the tutorial panel pause the game by
/// setting Time.timeScale to 0 until the player accepts.
/// </summary>
public class MapScreenButtons : MonoBehaviour
{
    private Camera mainCamera;
    [Header("CanvasGroups")]
    private GameObject mainMenu;
    private GameObject levelUI;
    private GameObject optionsMenu;
    private GameObject pathCanvas;
    private GameObject ringCanvas;
    private GameObject startCanvas;

    private Button backButtonOptions;

    [Header("Show instructions at the start")]
    public bool tutorialEnabled = true;

    private Text startDescriptionText;
    private Text startDescriptionScore;
    private Text startDescriptionSCategories;
    private Text startTitleText;
    private Text livesText;
    private Image currencySymbol;

    private GameManagerMap gameManager;

    [Header("Fonts")]
    public Font nexaLight;
    [Header("Fonts")]
    public Font nexaBold;

    private FadeInMusic fadeMusic;

    [Header("Audio Source")]
    public AudioSource buttonSFX;

    [Header("SFX")]
    public List<AudioClip> listOfSFX = new List<AudioClip>();



    /// <summary>
    /// These flags hand a click over to Update, which starts the matching fade-in on the next frame
    /// and then clears the flag.
    /// </summary>
    private bool fadeIn = false;
    private bool fadeLevelUI = false;
    private bool fadeOptions = false;
    private bool fadeStart = false;

    // Start is called before the first frame update
    void Start()
    {
        // Load the camera
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        // MenuIntro reads gameManager after its first wait, so this lookup in Start must stay
        // ahead of that wait.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerMap>();
        fadeMusic = GameObject.Find("AudioManager").GetComponent<FadeInMusic>();

        // other UI 
        startTitleText = GameObject.Find("StartTitleText").GetComponent<Text>();
        startDescriptionText = GameObject.Find("StartDescriptionText").GetComponent<Text>();
        startDescriptionScore = GameObject.Find("StartDescriptionScore").GetComponent<Text>();
        startDescriptionSCategories = GameObject.Find("StartDescriptionSCategories").GetComponent<Text>();
        currencySymbol = GameObject.Find("CurrencySymbol").GetComponent<Image>();

        // GameObject.Find only returns active objects, so the panels have to be located here,
        // while they are still active, before LoadAndAssign deactivates them.
        LoadAndAssign();
    }

    void Awake()
    {
        // MenuIntro is started from Awake, but its first wait lets Start run and assign
        // gameManager and the UI references before anything is read.
        StartCoroutine("MenuIntro");
    }
    private void LoadAndAssign()
    {
        //CanvasGroups 
        mainMenu = GameObject.Find("MainMenu");
        levelUI = GameObject.Find("LevelUI");
        optionsMenu = GameObject.Find("OptionsMenu");
        pathCanvas = GameObject.Find("PathCanvas");
        ringCanvas = GameObject.Find("RingCanvas");
        // Each lookup must run while its object is active. After SetActive(false) these objects
        // can no longer be found by name, so the stored references are the only way back to them.
        startCanvas = GameObject.Find("StartInstructions");

        //Load other elements
        livesText = GameObject.Find("LivesText").GetComponent<Text>();
        // A missing key reads as 0, so a fresh install shows "Lives: 0".
        int currLives = PlayerPrefs.GetInt("playerLives");
        livesText.text = "Lives: " + currLives;
        backButtonOptions = GameObject.Find("ButtonBackOpt").GetComponent<Button>();

        // Check all canvases if they are active and fade them out
        if (mainMenu.activeSelf)
        {
            mainMenu.GetComponent<CanvasGroup>().alpha = 0;
            mainMenu.GetComponent<CanvasGroup>().interactable = false;
            mainMenu.SetActive(false);
        }
        if (levelUI.activeSelf)
        {
            levelUI.GetComponent<CanvasGroup>().alpha = 0;
            levelUI.GetComponent<CanvasGroup>().interactable = false;
            levelUI.SetActive(false);
        }
        if (optionsMenu.activeSelf)
        {
            optionsMenu.GetComponent<CanvasGroup>().alpha = 0;
            optionsMenu.GetComponent<CanvasGroup>().interactable = false;
            optionsMenu.SetActive(false);
        }
    }
    IEnumerator MenuIntro()
    {
        // This is a scaled-time wait. It gives Start one frame to finish before gameManager is
        // used.
        yield return new WaitForSeconds(0.2f);

        // If it is the first time playing or a new game the player gets introduced to the level selection screen
        int level = gameManager.currentLevel;

        // Levels 1 to 8 may show a result panel. Any other value skips straight to the map.
        switch (level)
        {
            case 1:
                int newGame = gameManager.newGame;
                // newGame is 1 only on the first visit of a fresh game, and the tutorial hint is
                // shown once.
                if (newGame == 1)
                {
                    // If the tutorial is enabled then a new game message should appear
                    if (tutorialEnabled)
                    {
                        // Pauses gameplay while the hint is up. TutorialAcceptClicked sets the
                        // time scale back to 1.
                        Time.timeScale = 0f;
                        startCanvas.GetComponent<CanvasGroup>().alpha = 1;
                        startCanvas.GetComponent<CanvasGroup>().interactable = true;
                        startDescriptionScore.enabled = false;
                        startDescriptionSCategories.enabled = false;
                        currencySymbol.enabled = false;
                        // starttitle texttext
                        startTitleText.text = "Level selection";

                        // start description text
                        startDescriptionText.text = "To select a level, tap on an unlocked planet." +
                        "\n\nIn the beginning only one level will be unlocked. But as you progress more paths will open!";

                        // start description score
                        startDescriptionScore.enabled = false;

                        // Set the player prefs new game to 0 again since the first event already happend
                        PlayerPrefs.SetInt("newGame", 0);
                    }
                    else
                    {
                        startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                        startCanvas.GetComponent<CanvasGroup>().interactable = false;
                        FadeInMenuClicked();
                    }
                }
                else
                {
                    // If the player did not play the level before the start canvas should only be faded out and nothing else happens
                    // There is no score to display
                    if (PlayerPrefs.GetInt("continuingGame") == 1)
                    {
                        startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                        startCanvas.GetComponent<CanvasGroup>().interactable = false;
                        PlayerPrefs.SetInt("continuingGame", 0);
                        FadeInMenuClicked();
                    }
                    else
                    {
                        // If the player finished the first level a small description text will be displayed
                        int levelScore = PlayerPrefs.GetInt("GameLevel1Score");
                        string levelScoreText = levelScore.ToString();
                        float levelTime = PlayerPrefs.GetFloat("GameLevel1CompletionTime");
                        
                        // Upgrade currency will be earned based on score annd a random no (based on score)
                        int upgradeCrc = (levelScore / 75) + Random.Range(0, 25);
                        string upgradeCrcText = upgradeCrc.ToString();

                        // Use well calculations to calculate the earned minutes and seconds
                        string levelMinutes = Mathf.Floor(levelTime / 60).ToString("00");
                        string levelSeconds = Mathf.Floor(levelTime % 60).ToString("00");

                        // Adjust upgrade currency
                        int currCrc = PlayerPrefs.GetInt("upgradeCurrency");
                        // Currency is added on every visit that reaches this branch. Nothing here
                        // stops the same completion from being paid out again.
                        PlayerPrefs.SetInt("upgradeCurrency", currCrc + upgradeCrc);

                        // Display UI
                        startDescriptionText.enabled = false;
                        startTitleText.text = "Level 1 complete!";
                        // The blank lines and leading spaces line this label column up with the
                        // value column in startDescriptionScore. Both strings must keep the same
                        // line count.
                        startDescriptionSCategories.text = "Level score:" + "\nLevel time:" + "\n\n\n        earned:";

                        startDescriptionScore.text = levelScoreText + "\n" + levelMinutes + ":" + levelSeconds + "\n\n\n" + upgradeCrcText;
                        startCanvas.GetComponent<CanvasGroup>().alpha = 1;
                        startCanvas.GetComponent<CanvasGroup>().interactable = true;
                        // Pauses until the player accepts. Fades use unscaled time, so the panel
                        // still animates while paused.
                        Time.timeScale = 0f;
                    }
                }
                break;
            case 2:
                // If the player did not play the level before the start canvas should only be faded out and nothing else happens
                // There is no score to display
                if (PlayerPrefs.GetInt("continuingGame") == 1)
                {
                    startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                    startCanvas.GetComponent<CanvasGroup>().interactable = false;
                    PlayerPrefs.SetInt("continuingGame", 0);
                    FadeInMenuClicked();
                }
                else
                {
                    // If the player finished the level a small description text will be displayed
                    int levelScore = PlayerPrefs.GetInt("GameLevel2Score");
                    string levelScoreText = levelScore.ToString();
                    float levelTime = PlayerPrefs.GetFloat("GameLevel2CompletionTime");
                    // Upgrade currency will be earned based on score annd a random no (based on score)
                    int upgradeCrc = (levelScore / 75) + Random.Range(0, 25);
                    string upgradeCrcText = upgradeCrc.ToString();

                    // Use well calculations to calculate the earned minutes and seoconds
                    string levelMinutes = Mathf.Floor(levelTime / 60).ToString("00");
                    string levelSeconds = Mathf.Floor(levelTime % 60).ToString("00");

                    // Adjust upgrade currency
                    int currCrc = PlayerPrefs.GetInt("upgradeCurrency");
                    PlayerPrefs.SetInt("upgradeCurrency", currCrc + upgradeCrc);

                    // Display UI
                    startDescriptionText.enabled = false;
                    startTitleText.text = "Level 2 complete!";
                    startDescriptionSCategories.text = "Level score:" + "\nLevel time:" + "\n\n\n        earned:";

                    startDescriptionScore.text = levelScoreText + "\n" + levelMinutes + ":" + levelSeconds + "\n\n\n" + upgradeCrcText;
                    startCanvas.GetComponent<CanvasGroup>().alpha = 1;
                    startCanvas.GetComponent<CanvasGroup>().interactable = true;
                    Time.timeScale = 0;
                }
                break;
            case 3:
                // If the player did not play the level before the start canvas should only be faded out and nothing else happens
                // There is no score to display
                if (PlayerPrefs.GetInt("continuingGame") == 1)
                {
                    startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                    startCanvas.GetComponent<CanvasGroup>().interactable = false;
                    PlayerPrefs.SetInt("continuingGame", 0);
                    FadeInMenuClicked();
                }
                else
                {
                    // If the player finished the level a small description text will be displayed
                    int levelScore = PlayerPrefs.GetInt("GameLevel3Score");
                    string levelScoreText = levelScore.ToString();
                    float levelTime = PlayerPrefs.GetFloat("GameLevel3CompletionTime");
                    // Upgrade currency will be earned based on score annd a random no (based on score)
                    int upgradeCrc = (levelScore / 75) + Random.Range(0, 25);
                    string upgradeCrcText = upgradeCrc.ToString();

                    // Use well calculations to calculate the earned minutes and seoconds
                    string levelMinutes = Mathf.Floor(levelTime / 60).ToString("00");
                    string levelSeconds = Mathf.Floor(levelTime % 60).ToString("00");

                    // Adjust upgrade currency
                    int currCrc = PlayerPrefs.GetInt("upgradeCurrency");
                    PlayerPrefs.SetInt("upgradeCurrency", currCrc + upgradeCrc);

                    // Display UI
                    startDescriptionText.enabled = false;
                    startTitleText.text = "Level 3 complete!";
                    startDescriptionSCategories.text = "Level score:" + "\nLevel time:" + "\n\n\n        earned:";

                    startDescriptionScore.text = levelScoreText + "\n" + levelMinutes + ":" + levelSeconds + "\n\n\n" + upgradeCrcText;
                    startCanvas.GetComponent<CanvasGroup>().alpha = 1;
                    startCanvas.GetComponent<CanvasGroup>().interactable = true;
                    Time.timeScale = 0;
                }
                break;
            case 4:
                // If the player did not play the level before the start canvas should only be faded out and nothing else happens
                // There is no score to display
                if (PlayerPrefs.GetInt("continuingGame") == 1)
                {
                    startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                    startCanvas.GetComponent<CanvasGroup>().interactable = false;
                    PlayerPrefs.SetInt("continuingGame", 0);
                    FadeInMenuClicked();
                }
                else
                {
                    // If the player finished the level a small description text will be displayed
                    int levelScore = PlayerPrefs.GetInt("GameLevel4Score");
                    string levelScoreText = levelScore.ToString();
                    float levelTime = PlayerPrefs.GetFloat("GameLevel4CompletionTime");
                    // Upgrade currency will be earned based on score annd a random no (based on score)
                    int upgradeCrc = (levelScore / 75) + Random.Range(0, 25);
                    string upgradeCrcText = upgradeCrc.ToString();
                    // Use well calculations to calculate the earned minutes and seoconds
                    string levelMinutes = Mathf.Floor(levelTime / 60).ToString("00");
                    string levelSeconds = Mathf.Floor(levelTime % 60).ToString("00");

                    // Adjust upgrade currency
                    int currCrc = PlayerPrefs.GetInt("upgradeCurrency");
                    PlayerPrefs.SetInt("upgradeCurrency", currCrc + upgradeCrc);

                    // Display UI
                    startDescriptionText.enabled = false;
                    startTitleText.text = "Level 4 complete!";
                    startDescriptionSCategories.text = "Level score:" + "\nLevel time:" + "\n\n\n        earned:";

                    startDescriptionScore.text = levelScoreText + "\n" + levelMinutes + ":" + levelSeconds + "\n\n\n" + upgradeCrcText;
                    startCanvas.GetComponent<CanvasGroup>().alpha = 1;
                    startCanvas.GetComponent<CanvasGroup>().interactable = true;
                    Time.timeScale = 0;
                }
                break;
            case 5:
                // If the player did not play the level before the start canvas should only be faded out and nothing else happens
                // There is no score to display
                if (PlayerPrefs.GetInt("continuingGame") == 1)
                {
                    startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                    startCanvas.GetComponent<CanvasGroup>().interactable = false;
                    PlayerPrefs.SetInt("continuingGame", 0);
                    FadeInMenuClicked();
                }
                else
                {
                    // If the player finished the level a small description text will be displayed
                    int levelScore = PlayerPrefs.GetInt("GameLevel5Score");
                    string levelScoreText = levelScore.ToString();
                    float levelTime = PlayerPrefs.GetFloat("GameLevel5CompletionTime");
                    // Upgrade currency will be earned based on score annd a random no (based on score)
                    int upgradeCrc = (levelScore / 75) + Random.Range(0, 25);
                    string upgradeCrcText = upgradeCrc.ToString();

                    // Use well calculations to calculate the earned minutes and seoconds
                    string levelMinutes = Mathf.Floor(levelTime / 60).ToString("00");
                    string levelSeconds = Mathf.Floor(levelTime % 60).ToString("00");

                    // Adjust upgrade currency
                    int currCrc = PlayerPrefs.GetInt("upgradeCurrency");
                    PlayerPrefs.SetInt("upgradeCurrency", currCrc + upgradeCrc);

                    // Display UI
                    startDescriptionText.enabled = false;
                    startTitleText.text = "Level 5 complete!";
                    startDescriptionSCategories.text = "Level score:" + "\nLevel time:" + "\n\n\n        earned:";

                    startDescriptionScore.text = levelScoreText + "\n" + levelMinutes + ":" + levelSeconds + "\n\n\n" + upgradeCrcText;
                    startCanvas.GetComponent<CanvasGroup>().alpha = 1;
                    startCanvas.GetComponent<CanvasGroup>().interactable = true;
                    Time.timeScale = 0;
                }
                break;
            case 6:
                // If the player did not play the level before the start canvas should only be faded out and nothing else happens
                // There is no score to display
                if (PlayerPrefs.GetInt("continuingGame") == 1)
                {
                    startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                    startCanvas.GetComponent<CanvasGroup>().interactable = false;
                    PlayerPrefs.SetInt("continuingGame", 0);
                    FadeInMenuClicked();
                }
                else
                {
                    // If the player finished the level a small description text will be displayed
                    int levelScore = PlayerPrefs.GetInt("GameLevel6Score");
                    string levelScoreText = levelScore.ToString();
                    float levelTime = PlayerPrefs.GetFloat("GameLevel6CompletionTime");
                    // Upgrade currency will be earned based on score annd a random no (based on score)
                    int upgradeCrc = (levelScore / 75) + Random.Range(0, 25);
                    string upgradeCrcText = upgradeCrc.ToString();
                    // Use well calculations to calculate the earned minutes and seoconds
                    string levelMinutes = Mathf.Floor(levelTime / 60).ToString("00");
                    string levelSeconds = Mathf.Floor(levelTime % 60).ToString("00");

                    // Adjust upgrade currency
                    int currCrc = PlayerPrefs.GetInt("upgradeCurrency");
                    PlayerPrefs.SetInt("upgradeCurrency", currCrc + upgradeCrc);

                    // Display UI
                    startDescriptionText.enabled = false;
                    startTitleText.text = "Level 6 complete!";
                    startDescriptionSCategories.text = "Level score:" + "\nLevel time:" + "\n\n\n        earned:";

                    startDescriptionScore.text = levelScoreText + "\n" + levelMinutes + ":" + levelSeconds + "\n\n\n" + upgradeCrcText;
                    startCanvas.GetComponent<CanvasGroup>().alpha = 1;
                    startCanvas.GetComponent<CanvasGroup>().interactable = true;
                    Time.timeScale = 0;
                }
                break;
            case 7:
                // If the player did not play the level before the start canvas should only be faded out and nothing else happens
                // There is no score to display
                if (PlayerPrefs.GetInt("continuingGame") == 1)
                {
                    startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                    startCanvas.GetComponent<CanvasGroup>().interactable = false;
                    PlayerPrefs.SetInt("continuingGame", 0);
                    FadeInMenuClicked();
                }
                else
                {
                    // If the player finished the level a small description text will be displayed
                    int levelScore = PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore");
                    string levelScoreText = levelScore.ToString();
                    float levelTime = PlayerPrefs.GetFloat("GameLevel7AsteroidFieldCompletionTime");
                    // Upgrade currency will be earned based on score annd a random no (based on score)
                    int upgradeCrc = (levelScore / 75) + Random.Range(0, 25);
                    string upgradeCrcText = upgradeCrc.ToString();
                    // Use well calculations to calculate the earned minutes and seoconds
                    string levelMinutes = Mathf.Floor(levelTime / 60).ToString("00");
                    string levelSeconds = Mathf.Floor(levelTime % 60).ToString("00");

                    // Adjust upgrade currency
                    int currCrc = PlayerPrefs.GetInt("upgradeCurrency");
                    PlayerPrefs.SetInt("upgradeCurrency", currCrc + upgradeCrc);

                    // Display UI
                    startDescriptionText.enabled = false;
                    startTitleText.text = "Level 7 complete!";
                    startDescriptionSCategories.text = "Level score:" + "\nLevel time:" + "\n\n\n        earned:";

                    startDescriptionScore.text = levelScoreText + "\n" + levelMinutes + ":" + levelSeconds + "\n\n\n" + upgradeCrcText;
                    startCanvas.GetComponent<CanvasGroup>().alpha = 1;
                    startCanvas.GetComponent<CanvasGroup>().interactable = true;
                    Time.timeScale = 0;
                }
                break;
            case 8:
                // If the player did not play the level before the start canvas should only be faded out and nothing else happens
                // There is no score to display
                if (PlayerPrefs.GetInt("continuingGame") == 1)
                {
                    startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                    startCanvas.GetComponent<CanvasGroup>().interactable = false;
                    PlayerPrefs.SetInt("continuingGame", 0);
                    FadeInMenuClicked();
                }
                else
                {
                    // If the player finished the level a small description text will be displayed
                    int levelScore = PlayerPrefs.GetInt("GameLevel8BossScore");
                    string levelScoreText = levelScore.ToString();
                    float levelTime = PlayerPrefs.GetFloat("GameLevel8BossCompletionTime");
                    // Upgrade currency will be earned based on score annd a random no (based on score)
                    int upgradeCrc = (levelScore / 75) + Random.Range(0, 25);
                    string upgradeCrcText = upgradeCrc.ToString();
                    // Use well calculations to calculate the earned minutes and seoconds
                    string levelMinutes = Mathf.Floor(levelTime / 60).ToString("00");
                    string levelSeconds = Mathf.Floor(levelTime % 60).ToString("00");

                    // Adjust upgrade currency
                    startDescriptionText.enabled = false;
                    int currCrc = PlayerPrefs.GetInt("upgradeCurrency");
                    PlayerPrefs.SetInt("upgradeCurrency", currCrc + upgradeCrc);

                    // Display UI
                    startTitleText.text = "Level 8 complete!";
                    startDescriptionSCategories.text = "Level score:" + "\nLevel time:" + "\n\n\n        earned:";

                    startDescriptionScore.text = levelScoreText + "\n" + levelMinutes + ":" + levelSeconds + "\n\n\n" + upgradeCrcText;
                    startCanvas.GetComponent<CanvasGroup>().alpha = 1;
                    startCanvas.GetComponent<CanvasGroup>().interactable = true;
                    Time.timeScale = 0;
                }
                break;
            // Restores normal time, in case an earlier pause left it at 0.
            default:
                Time.timeScale = 1f;
                startCanvas.GetComponent<CanvasGroup>().alpha = 0;
                startCanvas.GetComponent<CanvasGroup>().interactable = false;
                FadeInMenuClicked();
                break;
        }
    }

    // Methods

    //FadeIn
    public void FadeInMenuClicked()
    {
        // Update picks this flag up on the next frame and starts the fade-ins there.
        fadeIn = true;

        // These panels may have been deactivated by FadeOutElement, so they are reactivated before
        // the fade-in begins.
        mainMenu.SetActive(true);
        pathCanvas.SetActive(true);
        ringCanvas.SetActive(true);
        // Options stays non-interactive while it fades out, so its buttons can't be pressed
        // mid-fade.
        optionsMenu.GetComponent<CanvasGroup>().interactable = false;
        
        // Re-enables planet taps, which FadeInOptionsClicked turns off.
        foreach (GameObject planet in GameManagerMap.listOfPlanets)
        {
            planet.GetComponent<Collider>().enabled = true;
        }

        // A 10 ms pulse acts as light haptic feedback. It is given only when the player has
        // vibration enabled.
        if (gameManager.vibrationEnabled) VibrationManager.Vibrate(milliseconds: 10);

        // Only panels still partly visible are faded out. Starting a fade on an alpha-0 panel
        // would do nothing but deactivate it.
        if (levelUI.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(levelUI.GetComponent<CanvasGroup>()));
            
        }
        if (optionsMenu.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(optionsMenu.GetComponent<CanvasGroup>()));
        }
        if (startCanvas.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(startCanvas.GetComponent<CanvasGroup>()));
        }
    }

    /// <summary>
    /// Called from Update. The flag is cleared here, so the coroutines start only once per click.
    /// </summary>
    private void MenuFadeIn()
    {
        StartCoroutine(FadeInElement(mainMenu.GetComponent<CanvasGroup>()));
        StartCoroutine(FadeInElement(pathCanvas.GetComponent<CanvasGroup>()));
        StartCoroutine(FadeInElement(ringCanvas.GetComponent<CanvasGroup>()));
        fadeIn = false;
    }

    public void FadeInLevelUIClicked()
    {
        // This flag triggers the level UI fade-in in Update.
        fadeLevelUI = true;
        levelUI.SetActive(true);

        if (mainMenu.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(mainMenu.GetComponent<CanvasGroup>()));
            
        }
        if (pathCanvas.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(pathCanvas.GetComponent<CanvasGroup>()));
        }
        if (ringCanvas.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(ringCanvas.GetComponent<CanvasGroup>()));
        }
    }

    private void LevelUIFadeIn()
    {
        StartCoroutine(FadeInElement(levelUI.GetComponent<CanvasGroup>()));
        fadeLevelUI = false;
    }

    public void FadeInOptionsClicked()
    {
        fadeOptions = true;
        optionsMenu.SetActive(true);

        if (gameManager.vibrationEnabled) VibrationManager.Vibrate(milliseconds: 10);

        // Turned off immediately, so the menu can't be clicked while it fades out.
        mainMenu.GetComponent<CanvasGroup>().interactable = false;

        // Disables the planet colliders, so taps on the options panel don't select a planet behind
        // it.
        foreach (GameObject planet in GameManagerMap.listOfPlanets)
        {
            planet.GetComponent<Collider>().enabled = false;
        }

        if (mainMenu.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(mainMenu.GetComponent<CanvasGroup>()));
           
        }
        if (pathCanvas.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(pathCanvas.GetComponent<CanvasGroup>()));
        }
        if (ringCanvas.GetComponent<CanvasGroup>().alpha > 0)
        {
            StartCoroutine(FadeOutElement(ringCanvas.GetComponent<CanvasGroup>()));
        }
    }


    private void OptionsFadeIn()
    {
        StartCoroutine(FadeInElement(optionsMenu.GetComponent<CanvasGroup>()));
        fadeOptions = false;
    }

    // To go back to the main menu
    public void BackClickedMainMenu()
    {
        
        // The scene change happens after the camera fade, inside the coroutine. The lines below
        // run at once, in the same frame.
        StartCoroutine("BackMainMenu");

        if (gameManager.vibrationEnabled) VibrationManager.Vibrate(milliseconds: 10);

        fadeMusic.FadeOutClicked();
        // Blocks further menu clicks while the scene transition is running.
        mainMenu.GetComponent<CanvasGroup>().interactable = false;

        
    }

    IEnumerator BackMainMenu()
    {
        // get camera and fade hump when back is clicked
        mainCamera.GetComponent<FadeInOut>().BeginFade(1, 1f);
        // Matches the 1-second camera fade. This wait uses scaled time, so it only elapses while
        // Time.timeScale is above 0.
        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene("LoadingScreenMainMenu");

    }

    public void TutorialAcceptClicked()
    {
        // Undoes the pause set by MenuIntro's hint or result panel.
        Time.timeScale = 1;

        if (gameManager.vibrationEnabled) VibrationManager.Vibrate(milliseconds: 10);
        // Play button SFX
        buttonSFX.clip = listOfSFX[0];
        buttonSFX.volume = 0.3f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        startCanvas.GetComponent<CanvasGroup>().interactable = false;
        FadeInMenuClicked();


    }

    // SFx
    public void PlayBackButtonSFX()
    {
        buttonSFX.clip = listOfSFX[2];
        buttonSFX.volume = 0.8f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }
    public void PlaySelectSFX()
    {
        buttonSFX.clip = listOfSFX[3];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }

    public void PlayZoomSFX()
    {
        buttonSFX.clip = listOfSFX[4];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }
    // Methods that help the UI
    IEnumerator FadeOutElement(CanvasGroup canvasGroupOut)
    {
        // Stops once a fade-in on the same group has raised alpha since the last step.
        float lastAlpha = canvasGroupOut.alpha;
        while (canvasGroupOut.alpha > 0 && canvasGroupOut.alpha <= lastAlpha)
        {
            canvasGroupOut.alpha -= Time.unscaledDeltaTime * 3;
            lastAlpha = canvasGroupOut.alpha;
            yield return null;
        }
        canvasGroupOut.interactable = false; 
        // Alpha can undershoot below 0 on the last step. Once it is at or below 0, the panel is
        // deactivated so it no longer blocks raycasts.
        if (canvasGroupOut.alpha <= 0) canvasGroupOut.gameObject.SetActive(false);

    }

    /// <summary>
    /// Mirrors FadeOutElement at the same rate, and stops once a fade-out on the same group has
    /// lowered alpha. It makes the group interactable only once alpha has reached 1.
    /// </summary>
    IEnumerator FadeInElement(CanvasGroup canvasGroupIn)
    {
        
        float lastAlpha = canvasGroupIn.alpha;
        while (canvasGroupIn.alpha < 1 && canvasGroupIn.alpha >= lastAlpha)
        {
            canvasGroupIn.alpha += Time.unscaledDeltaTime * 3;
            lastAlpha = canvasGroupIn.alpha;
            yield return null;
        }
        if (canvasGroupIn.alpha >= 1) canvasGroupIn.interactable = true;
    }

    void Update()
    {
        // Only one flag is handled per frame, in this priority order. A lower flag waits until the
        // higher ones have been cleared.
        if (fadeIn) MenuFadeIn();
        else if (fadeLevelUI) LevelUIFadeIn();
        else if (fadeOptions) OptionsFadeIn();
    }
}
