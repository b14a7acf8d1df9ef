/*
 * Runs the main menu's panel transitions, click sounds and scene changes. Start finds the camera,
 * settings, audio object and five panels, then hides each active panel; Awake's intro coroutine
 * opens the main menu shortly after. Navigation handlers activate the target panel, raise a move
 * flag and fade the outgoing panel out. Update keeps calling the matching method until that
 * panel's alpha reaches zero, and the target then fades in. Game-start handlers fade the camera
 * and music, write PlayerPrefs and load a loading-screen scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuButtons : MonoBehaviour {
    private Camera mainCamera;
    protected GameManagerMenu gameManager;
    protected GameObject audioManager;
    /// <summary>
    /// Panels are found by name in LoadAndAssign; each needs a CanvasGroup, whose alpha and
    /// interactable flag carry the fade state.
    /// </summary>
    private GameObject mainMenu, playMenu, optionsMenu, exitMenu, creditsMenu;
    private Button continueButton;

    [Header("Audio Source")]
    public AudioSource buttonSFX;

    [TextArea(6, 10)]
    public string scriptDescription = "This script provides nearly all the functionality for buttons and other UI elements for menu navigation.\n\nAuthors:\nAlex Example, X0000000 - Lead programmer";

    //Boolean values for movement on slides-
    private bool moveMain = false;
    /// <summary>
    /// Each flag marks a pending transition: Update calls the matching method every frame while it
    /// is set, and that method clears it once its fade-in has started.
    /// </summary>
    private bool movePlay = false;
    private bool moveOptions = false;
    private bool moveCredits = false;
    private bool moveExit = false;

    /// <summary>
    /// listOfSFX is indexed directly: 0 is the navigation click, 1 the action click and 2 the back
    /// sound, so it needs at least three clips.
    /// </summary>
    [Header("SFX")]
    public List<AudioClip> listOfSFX = new List<AudioClip>();

    void Start ()
	{
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerMenu>();

        audioManager = GameObject.Find("AudioManager");

        LoadAndAssign();
    }

    void Awake()
    {
        // Awake runs before Start, so the 0.2 second delay in MenuIntro lets Start find the panels
        // and gameManager before MainMenuClicked uses them.
        StartCoroutine("MenuIntro");
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so the panels are looked up first and only then
    /// made transparent, non-interactable and inactive; later fades start from alpha 0.
    /// </summary>
    void LoadAndAssign()
    {
        mainMenu = GameObject.Find("MainMenu");
        playMenu = GameObject.Find("PlayMenu");
        optionsMenu = GameObject.Find("OptionsMenu");
        exitMenu = GameObject.Find("ExitMenu");
        creditsMenu = GameObject.Find("CreditsMenu");

        continueButton = GameObject.Find("ButtonContinue").GetComponent<Button>();

        if(mainMenu.activeSelf){
            mainMenu.GetComponent<CanvasGroup>().alpha = 0f;
            mainMenu.GetComponent<CanvasGroup>().interactable = false;
            mainMenu.SetActive(false);
        }

        if(playMenu.activeSelf){
            playMenu.GetComponent<CanvasGroup>().alpha = 0f;
            playMenu.GetComponent<CanvasGroup>().interactable = false;
            playMenu.SetActive(false);
        }

        if(optionsMenu.activeSelf){
            optionsMenu.GetComponent<CanvasGroup>().alpha = 0f;
            optionsMenu.GetComponent<CanvasGroup>().interactable = false;
            optionsMenu.SetActive(false);
        }

        if(exitMenu.activeSelf){
            exitMenu.GetComponent<CanvasGroup>().alpha = 0f;
            exitMenu.GetComponent<CanvasGroup>().interactable = false;
            exitMenu.SetActive(false);
        }

        if(creditsMenu.activeSelf){
            creditsMenu.GetComponent<CanvasGroup>().alpha = 0f;
            creditsMenu.GetComponent<CanvasGroup>().interactable = false;
            creditsMenu.SetActive(false);
        }
    }

    IEnumerator MenuIntro() {
        yield return new WaitForSeconds(0.2f);
        MainMenuClicked();
    }

    public void MainMenuClicked()
    {
        if(gameManager.vibrationEnabled)
            VibrationManager.Vibrate(10);

        // Update then calls DefaultMenu each frame until the play panel's alpha is zero; when the
        // options panel is the one fading out, that check already passes and the main menu fades
        // in alongside it.
        moveMain = true;
        mainMenu.SetActive(true);
        playMenu.GetComponent<CanvasGroup>().interactable = false;
        optionsMenu.GetComponent<CanvasGroup>().interactable = false;

        if(playMenu.GetComponent<CanvasGroup>().alpha > 0){ StartCoroutine(FadeOutElement(playMenu.GetComponent<CanvasGroup>()));}
        if(optionsMenu.GetComponent<CanvasGroup>().alpha > 0){ StartCoroutine(FadeOutElement(optionsMenu.GetComponent<CanvasGroup>()));}
    }

    void DefaultMenu()
    {
        // The main panel waits for the play panel's alpha to reach zero so the two are never shown
        // together.
        if(playMenu.GetComponent<CanvasGroup>().alpha <= 0){
            StartCoroutine(FadeInElement(mainMenu.GetComponent<CanvasGroup>()));
            moveMain = false;
        }
    }

    public void PlayMenuClicked()
    {
        if(gameManager.vibrationEnabled)
            VibrationManager.Vibrate(10);


        buttonSFX.clip = listOfSFX[0];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        movePlay = true;
        playMenu.SetActive(true);

        if(!gameManager.saveExists)
            continueButton.interactable = false;

        StartCoroutine(FadeOutElement(mainMenu.GetComponent<CanvasGroup>()));
    }

    void PlayMenu()
    {
        // Once the main panel is fully faded it is switched off and the play panel fades in;
        // clearing movePlay makes this happen once.
        if(mainMenu.GetComponent<CanvasGroup>().alpha <= 0){
            mainMenu.SetActive(false);
            StartCoroutine(FadeInElement(playMenu.GetComponent<CanvasGroup>()));
            movePlay = false;
        }
    }

    public void NewGameClicked()
    {
        // The coroutine is started by name, so the string must match the method name if either is
        // renamed.
        StartCoroutine("NewGame");

        buttonSFX.clip = listOfSFX[1];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        audioManager.GetComponent<FadeInMusic>().FadeOutClicked();

        if(gameManager.vibrationEnabled)
            VibrationManager.Vibrate(10);
    }

    IEnumerator NewGame() {
        // The one-second wait lets the camera fade started by BeginFade run before PlayerPrefs are
        // written and the scene is replaced.
        mainCamera.GetComponent<FadeInOut>().BeginFade(1, 1f);
        yield return new WaitForSeconds(1f);

        // newGame is written only when the key has never been stored; a stored value, such as the
        // 0 that ContinueGame writes, is left unchanged.
        if(!PlayerPrefs.HasKey("newGame"))
            PlayerPrefs.SetInt("newGame", 1);

        PlayerPrefs.SetInt("saveExists", 1);
        // Starting a new game resets lives to 3 and clears all eight level scores and completion
        // times, overwriting any earlier save.
        PlayerPrefs.SetInt("playerLives", 3);

        PlayerPrefs.SetInt("continuingGame", 0);
        PlayerPrefs.SetInt("currentLevel", 0);

        PlayerPrefs.SetInt("GameLevel1Score", 0);
        PlayerPrefs.SetInt("GameLevel2Score", 0);
        PlayerPrefs.SetInt("GameLevel3Score", 0);
        PlayerPrefs.SetInt("GameLevel4Score", 0);
        PlayerPrefs.SetInt("GameLevel5Score", 0);
        PlayerPrefs.SetInt("GameLevel6Score", 0);
        PlayerPrefs.SetInt("GameLevel7AsteroidFieldScore", 0);
        PlayerPrefs.SetInt("GameLevel8BossScore", 0);

        PlayerPrefs.SetFloat("GameLevel1CompletionTime", 0);
        PlayerPrefs.SetFloat("GameLevel2CompletionTime", 0);
        PlayerPrefs.SetFloat("GameLevel3CompletionTime", 0);
        PlayerPrefs.SetFloat("GameLevel4CompletionTime", 0);
        PlayerPrefs.SetFloat("GameLevel5CompletionTime", 0);
        PlayerPrefs.SetFloat("GameLevel6CompletionTime", 0);
        PlayerPrefs.SetFloat("GameLevel7AsteroidFieldCompletionTime", 0);
        PlayerPrefs.SetFloat("GameLevel8BossCompletionTime", 0);

        SceneManager.LoadScene("LoadingScreenShipSelect");
    }

    public void ContinueGameClicked()
    {
        StartCoroutine("ContinueGame");

        buttonSFX.clip = listOfSFX[1];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        audioManager.GetComponent<FadeInMusic>().FadeOutClicked();

        if(gameManager.vibrationEnabled)
            VibrationManager.Vibrate(10);
    }

    IEnumerator ContinueGame() {
        mainCamera.GetComponent<FadeInOut>().BeginFade(1, 1f);
        yield return new WaitForSeconds(1f);

        PlayerPrefs.SetInt("newGame", 0);
        PlayerPrefs.SetInt("continuingGame", 1);
        // GetInt returns 0 for a missing key, so with no stored ship the player goes back to ship
        // select; any other value goes straight to the map.
        if (PlayerPrefs.GetInt("shipSelected") != 0)
            SceneManager.LoadScene("LoadingScreenMap");
        else
            SceneManager.LoadScene("LoadingScreenShipSelect");
    }

    public void TutorialClicked()
    {
        StartCoroutine("Tutorial");

        buttonSFX.clip = listOfSFX[1];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        audioManager.GetComponent<FadeInMusic>().FadeOutClicked();

        if(gameManager.vibrationEnabled)
            VibrationManager.Vibrate(10);
    }

    IEnumerator Tutorial()
    {
        mainCamera.GetComponent<FadeInOut>().BeginFade(1, 1f);
        yield return new WaitForSeconds(1f);

        PlayerPrefs.SetInt("tutorialMenu", 1);
        SceneManager.LoadScene("LoadingScreenTutorial");
    }

    public void OptionsMenuClicked()
    {
        buttonSFX.clip = listOfSFX[0];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        // The credits panel loses interaction at once so it can't be clicked while it fades;
        // FadeOutElement would only clear it after the fade ends.
        creditsMenu.GetComponent<CanvasGroup>().interactable = false;

        if(gameManager.vibrationEnabled)
            VibrationManager.Vibrate(10);

        moveOptions = true;
        optionsMenu.SetActive(true);

        StartCoroutine(FadeOutElement(mainMenu.GetComponent<CanvasGroup>()));
        // Main and credits are both faded out; a panel already at alpha 0 skips the loop and is
        // simply marked non-interactable and deactivated.
        StartCoroutine(FadeOutElement(creditsMenu.GetComponent<CanvasGroup>()));
    }

    void OptionsMenu()
    {
        if(mainMenu.GetComponent<CanvasGroup>().alpha <= 0){
            StartCoroutine(FadeInElement(optionsMenu.GetComponent<CanvasGroup>()));
            moveOptions = false;
        }
    }

    public void CreditsMenuClicked()
    {
        buttonSFX.clip = listOfSFX[0];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        if(gameManager.vibrationEnabled)
            VibrationManager.Vibrate(10);

        moveCredits = true;
        creditsMenu.SetActive(true);

        StartCoroutine(FadeOutElement(optionsMenu.GetComponent<CanvasGroup>()));
    }

    void CreditsMenu()
    {
        // The check reads the credits panel's own alpha, which starts at 0 from LoadAndAssign, so
        // the credits fade-in normally starts on the next frame while options is still fading out.
        if(creditsMenu.GetComponent<CanvasGroup>().alpha <= 0){
            StartCoroutine(FadeInElement(creditsMenu.GetComponent<CanvasGroup>()));
            moveCredits = false;
        }
    }

    /// <summary>
    /// Each portfolio handler passes a fixed web address to Application.OpenURL and changes no menu
    /// state.
    /// </summary>
    public void PortfolioArtistClicked()
    {
        Application.OpenURL("http://artist-portfolio.example");
    }

    public void PortfolioProgrammerClicked()
    {
        Application.OpenURL("http://programmer-portfolio.example");
    }

    public void PortfolioUXClicked()
    {
        Application.OpenURL("http://ux-portfolio.example");
    }

    public void PortfolioProducerClicked()
    {
        Application.OpenURL("http://www.producer-portfolio.example/");
    }

    public void ExitMenuClicked()
    {
        buttonSFX.clip = listOfSFX[1];
        buttonSFX.volume = 0.5f;
        buttonSFX.pitch = 1.05f;
        buttonSFX.Play();

        if(gameManager.vibrationEnabled)
            VibrationManager.Vibrate(10);

        moveExit = true;
        exitMenu.SetActive(true);

        // The music, the main panel and the camera start fading together here.
        audioManager.GetComponent<FadeInMusic>().FadeOutClicked();

        StartCoroutine(FadeOutElement(mainMenu.GetComponent<CanvasGroup>()));
        mainCamera.GetComponent<FadeInOut>().BeginFade(1, 0.5f);
    }

    void ExitMenu()
    {
        // Once the main panel is gone the exit panel fades in and ExitGameWait quits three seconds
        // later, so the whole exit takes roughly a third of a second plus three.
        if(mainMenu.GetComponent<CanvasGroup>().alpha <= 0){
            StartCoroutine(FadeInElement(exitMenu.GetComponent<CanvasGroup>()));
            StartCoroutine("ExitGameWait");
            moveExit = false;
        }
    }

    public void PlayBackButtonSFX()
    {
        buttonSFX.clip = listOfSFX[2];
        buttonSFX.volume = 0.8f;
        buttonSFX.pitch = 1f;
        buttonSFX.Play();
    }

    IEnumerator FadeOutElement(CanvasGroup canvasGroupOut) {
        while(canvasGroupOut.alpha > 0)
        {
            // Alpha drops by three per second, so a full fade from 1 takes about a third of a
            // second; at 60 frames per second each frame removes 0.05, about 20 frames.
            canvasGroupOut.alpha -= Time.deltaTime * 3;
            yield return null;
        }

        canvasGroupOut.interactable = false;

        if(canvasGroupOut.alpha <= 0)
            canvasGroupOut.gameObject.SetActive(false);
    }

    IEnumerator FadeInElement(CanvasGroup canvasGroupIn) {
        // FadeInElement doesn't activate the panel; callers switch it on in their click handler
        // first, and input is enabled only once alpha reaches 1.
        while(canvasGroupIn.alpha < 1)
        {
            canvasGroupIn.alpha += Time.deltaTime * 3;
            yield return null;
        }

        canvasGroupIn.interactable = true;
    }

    IEnumerator ExitGameWait() {
        yield return new WaitForSeconds(3f);
        Application.Quit();
    }

    void Update()
    {
        if(moveMain)
            DefaultMenu();
        if(moveOptions)
            OptionsMenu();
        if(movePlay)
            PlayMenu();
        if(moveCredits)
            CreditsMenu();
        if(moveExit)
            ExitMenu();
	}
}
