/*
 * Drives the end-of-run screen. Start looks up UI objects by name and hides the game-over, victory
 * and credits panels. It then reads the saved currency and the two path choices from PlayerPrefs,
 * sums the five level scores and times for that route, and writes the same breakdown into both
 * score texts. Finally it raises a fade flag for the game-over or victory panel based on the
 * "GameOverScene" key. Update turns each raised flag into a single fade-in coroutine. The button
 * handlers play a clip from listOfSFX, optionally vibrate, fade the camera out, rewrite save keys
 * and load another scene after a short wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; // Include the UI modules.

public class GameOverButtons : MonoBehaviour
{
	/// <summary>
	/// The FadeInOut component on this camera darkens the screen before every scene load started
	/// here.
	/// </summary>
	private Camera mainCamera;
	private Text currencyText;

	[Header("CanvasGroups")]

	private GameObject gameOverMenu;
	private GameObject victoryMenu;
	private GameObject creditsMenu;

	[Header("Audio Source")]

	public AudioSource buttonSFX;

	/// <summary>
	/// Start gives both texts identical content, so a change to the layout must be made for both.
	/// </summary>
	private Text scoreTextG;
	private Text scoreTextV;

	/// <summary>
	/// Indexes used: 0 for the credits button, 1 for confirm and scene-change sounds, 2 for a
	/// successful purchase, 3 for the error sound, so the list needs at least four clips.
	/// </summary>
	[Header("SFX")]

	public List<AudioClip> listOfSFX = new List<AudioClip>();

	private GameManagerGameOver gameManager;
	protected GameObject audioManager;

	/// <summary>
	/// The public handlers raise these flags and Update clears them, so each fade coroutine is
	/// started once per request.
	/// </summary>
	private bool fadeGameOver = false;
	private bool fadeVictory = false;
	private bool fadeCredits = false;
	/// <summary>
	/// Cached copy of the saved currency; BuyContinue spends from it and writes it back.
	/// </summary>
	private int upgradeCurrency = 0;

	#region

	/// <summary>
	/// GameObject.Find returns only active objects, so every named object, including the three
	/// panels, must be active when the scene loads or the later member accesses throw.
	/// </summary>
	void Start()
	{
		currencyText = GameObject.Find("CurrencyText").GetComponent<Text>();
		scoreTextG = GameObject.Find(name: "scoreTableG").GetComponent<Text>();
		scoreTextV = GameObject.Find(name: "scoreTableV").GetComponent<Text>();

		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManagerGameOver>();
		audioManager = GameObject.Find("AudioManager");

		gameOverMenu = GameObject.Find("GameOverScreen");
		victoryMenu = GameObject.Find("VictoryMenu");
		creditsMenu = GameObject.Find("CreditsMenu");

		// Alpha and interactable are reset before the panel is disabled, so a later fade-in starts
		// from fully transparent with its buttons inert.
		if (gameOverMenu.activeSelf)
		{
			gameOverMenu.GetComponent<CanvasGroup>().alpha = 0f;
			gameOverMenu.GetComponent<CanvasGroup>().interactable = false;
			gameOverMenu.SetActive(false);
		}

		if (victoryMenu.activeSelf)
		{
			victoryMenu.GetComponent<CanvasGroup>().alpha = 0f;
			victoryMenu.GetComponent<CanvasGroup>().interactable = false;
			victoryMenu.SetActive(false);
		}

		if (creditsMenu.activeSelf)
		{
			creditsMenu.GetComponent<CanvasGroup>().alpha = 0f;
			creditsMenu.GetComponent<CanvasGroup>().interactable = false;
			creditsMenu.SetActive(false);
		}

		// GetInt yields 0 when the key is missing, so a fresh save shows 0 currency.
		upgradeCurrency = PlayerPrefs.GetInt("upgradeCurrency");
		currencyText.text = upgradeCurrency.ToString();

		// The two path choices pick the middle levels of the route, while levels 1, 7 and 8 are
		// always included.
		int playerPath1 = PlayerPrefs.GetInt("selectedPath1");
		int playerPath2 = PlayerPrefs.GetInt("selectedPath2");

		int finalScore = 0;
		float timeFinal = 0f;

		// Only the pairs (1,1) levels 2 and 4, (1,2) levels 2 and 5, (2,2) levels 3 and 5, and
		// (2,3) levels 3 and 6 fill the texts. Any other pair leaves the score texts as they were
		// in the scene.
		switch (playerPath1)
		{
			case 1:
				switch (playerPath2)
				{
					case 1:
						finalScore = PlayerPrefs.GetInt("GameLevel1Score") +
								PlayerPrefs.GetInt("GameLevel2Score") +
						  		PlayerPrefs.GetInt("GameLevel4Score") +
						  		PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore") +
								PlayerPrefs.GetInt("GameLevel8BossScore");

						timeFinal = PlayerPrefs.GetFloat("GameLevel1CompletionTime") +
						 			PlayerPrefs.GetFloat("GameLevel2CompletionTime") +
						 			PlayerPrefs.GetFloat("GameLevel4CompletionTime") +
						 			PlayerPrefs.GetFloat("GameLevel7AsteroidFieldCompletionTime") +
						 			PlayerPrefs.GetFloat("GameLevel8BossCompletionTime");

						// Total seconds are split into minutes and seconds, e.g. 135.4 s gives
						// "02" and "15". The seconds are floored like the minutes, so 59.6 s shows
						// as "59" and never as "60".
						string minutesPath11 = Mathf.Floor(timeFinal / 60).ToString("00");
						string secondsPath11 = Mathf.Floor(timeFinal % 60).ToString("00");

						// Layout: five level scores one per line, a blank line, total time as
						// mm:ss, then the total score. The "00" format pads but never truncates,
						// so 6000 s shows as "100:00".
						scoreTextG.text = PlayerPrefs.GetInt("GameLevel1Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel2Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel4Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel8BossScore").ToString() + "\n" +
							   	   "\n" +
							   	   // Time
							   	   minutesPath11 + ":" + secondsPath11 + "\n" +
								   // Score
								   finalScore;

						scoreTextV.text = PlayerPrefs.GetInt("GameLevel1Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel2Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel4Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel8BossScore").ToString() + "\n" +
							   	   "\n" +
							   	   // Time
							   	   minutesPath11 + ":" + secondsPath11 + "\n" +
								   // Score
								   finalScore;
						
						break;
						
					case 2:
						finalScore = PlayerPrefs.GetInt("GameLevel1Score") +
								PlayerPrefs.GetInt("GameLevel2Score") +
								PlayerPrefs.GetInt("GameLevel5Score") +
								PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore") +
								PlayerPrefs.GetInt("GameLevel8BossScore");
						
						timeFinal = PlayerPrefs.GetFloat("GameLevel1CompletionTime") +
									PlayerPrefs.GetFloat("GameLevel2CompletionTime") +
									PlayerPrefs.GetFloat("GameLevel5CompletionTime") +
									PlayerPrefs.GetFloat("GameLevel7AsteroidFieldCompletionTime") +
									PlayerPrefs.GetFloat("GameLevel8BossCompletionTime");
						
						// Same minute and second split as the first route.
						string minutesPath12 = Mathf.Floor(timeFinal / 60).ToString("00");
						string secondsPath12 = Mathf.Floor(timeFinal % 60).ToString("00");
						
						scoreTextG.text = PlayerPrefs.GetInt("GameLevel1Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel2Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel5Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel8BossScore").ToString() + "\n" +
							   	   "\n" +
							   	   // Time
							   	   minutesPath12 + ":" + secondsPath12 + "\n" +
								   // Score
								   finalScore;

						scoreTextV.text = PlayerPrefs.GetInt("GameLevel1Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel2Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel5Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel8BossScore").ToString() + "\n" +
							   	   "\n" +
							   	   // Time
							   	   minutesPath12 + ":" + secondsPath12 + "\n" +
								   // Score
								   finalScore;
						
						break;
				}

				break;
			
			case 2:
				switch (playerPath2)
				{
					case 2:
						finalScore = PlayerPrefs.GetInt("GameLevel1Score") +
								PlayerPrefs.GetInt("GameLevel3Score") +
								PlayerPrefs.GetInt("GameLevel5Score") +
								PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore") +
								PlayerPrefs.GetInt("GameLevel8BossScore");
						
						timeFinal = PlayerPrefs.GetFloat("GameLevel1CompletionTime") +
									PlayerPrefs.GetFloat("GameLevel3CompletionTime") +
									PlayerPrefs.GetFloat("GameLevel5CompletionTime") +
									PlayerPrefs.GetFloat("GameLevel7AsteroidFieldCompletionTime") +
									PlayerPrefs.GetFloat("GameLevel8BossCompletionTime");
						
						string minutesPath22 = Mathf.Floor(timeFinal / 60).ToString("00");
						string secondsPath22 = Mathf.Floor(timeFinal % 60).ToString("00");

						scoreTextG.text = PlayerPrefs.GetInt("GameLevel1Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel3Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel5Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel8BossScore").ToString() + "\n" +
							   	   "\n" +
							   	   // Time
							   	   minutesPath22 + ":" + secondsPath22 + "\n" +
								   // Score
								   finalScore;

						scoreTextV.text = PlayerPrefs.GetInt("GameLevel1Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel3Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel5Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel8BossScore").ToString() + "\n" +
							   	   "\n" +
							   	   // Time
							   	   minutesPath22 + ":" + secondsPath22 + "\n" +
								   // Score
								   finalScore;

						break;
					
					case 3:
						finalScore = PlayerPrefs.GetInt("GameLevel1Score") +
							PlayerPrefs.GetInt("GameLevel3Score") +
							PlayerPrefs.GetInt("GameLevel6Score") +
							PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore") +
							PlayerPrefs.GetInt("GameLevel8BossScore");
						
						timeFinal = PlayerPrefs.GetFloat("GameLevel1CompletionTime") +
							PlayerPrefs.GetFloat("GameLevel3CompletionTime") +
							PlayerPrefs.GetFloat("GameLevel6CompletionTime") +
							PlayerPrefs.GetFloat("GameLevel7AsteroidFieldCompletionTime") +
							PlayerPrefs.GetFloat("GameLevel8BossCompletionTime");
						
						string minutesPath23 = Mathf.Floor(timeFinal / 60).ToString("00");
						string secondsPath23 = Mathf.Floor(timeFinal % 60).ToString("00");
						
						scoreTextG.text = PlayerPrefs.GetInt("GameLevel1Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel3Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel6Score").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore").ToString() + "\n" +
								   PlayerPrefs.GetInt("GameLevel8BossScore").ToString() + "\n" +
							   	   "\n" +
							   	   // Time
							   	   minutesPath23 + ":" + secondsPath23 + "\n" +
								   // Score
								   finalScore;

						scoreTextV.text = PlayerPrefs.GetInt("GameLevel1Score").ToString() + "\n" +
							PlayerPrefs.GetInt("GameLevel3Score").ToString() + "\n" +
							PlayerPrefs.GetInt("GameLevel6Score").ToString() + "\n" +
							PlayerPrefs.GetInt("GameLevel7AsteroidFieldScore").ToString() + "\n" +
							PlayerPrefs.GetInt("GameLevel8BossScore").ToString() + "\n" +
							"\n" +
							// Time
							minutesPath23 + ":" + secondsPath23 + "\n" +
							// Score
							finalScore;
						
						break;
				}

				break;
		}

		// A value of 1 shows game over and 0 shows victory; a missing key also reads 0 and so
		// shows victory, while any other value leaves every panel hidden.
		if (PlayerPrefs.GetInt("GameOverScene") == 1)
		{
			FadeInGameOverClicked();
		}
		else if (PlayerPrefs.GetInt("GameOverScene") == 0)
		{
			FadeInVictoryMenuClicked();
		}
	}
	#endregion

	#region Game Over

	/// <summary>
	/// Activating the panel here makes it visible to the fade. The fade itself starts in Update,
	/// which clears the flag, so repeated clicks before that still start only one coroutine.
	/// </summary>
	public void FadeInGameOverClicked()
	{
		fadeGameOver = true;
		gameOverMenu.SetActive(true);
	}

	/// <summary>
	/// The flag is cleared right after the coroutine starts so Update does not start another next
	/// frame.
	/// </summary>
	private void GameOverFadeIn()
	{
		StartCoroutine(FadeInElement(gameOverMenu.GetComponent<CanvasGroup>()));
		fadeGameOver = false;
	}
	#endregion
	
	#region Victory
	
	public void FadeInVictoryMenuClicked()
	{
		fadeVictory = true;
		victoryMenu.SetActive(true);
	}

	private void VictoryMenuFadeIn()
	{
		StartCoroutine(FadeInElement(victoryMenu.GetComponent<CanvasGroup>()));
		fadeVictory = false;
	}
	#endregion

	#region Credits
	
	/// <summary>
	/// The credits panel fades in while the victory panel fades out; both change alpha at the same
	/// rate, so the cross-fade takes about a third of a second.
	/// </summary>
	public void FadeInCreditsMenuClicked()
	{
		fadeCredits = true;
		creditsMenu.SetActive(true);
		
		if (gameManager.vibrationEnabled) VibrationManager.Vibrate(milliseconds: 10);
		
		buttonSFX.clip = listOfSFX[0];
		buttonSFX.volume = 0.5f;
		buttonSFX.pitch = 1.05f;
		buttonSFX.Play();

		StartCoroutine(FadeOutElement(victoryMenu.GetComponent<CanvasGroup>()));
	}

	private void CreditsMenuFadeIn()
	{
		StartCoroutine(FadeInElement(creditsMenu.GetComponent<CanvasGroup>()));
		fadeCredits = false;
	}
	#endregion

	#region Buy Continue

	/// <summary>
	/// The continue costs 200; at exactly 200 the purchase succeeds and leaves 0.
	/// </summary>
	public void BuyContinueClicked()
	{
		if (upgradeCurrency >= 200)
		{
			buttonSFX.clip = listOfSFX[2];
			buttonSFX.volume = 0.5f;
			buttonSFX.pitch = 1.05f;
			buttonSFX.Play();
			if (gameManager.vibrationEnabled) VibrationManager.Vibrate(milliseconds: 10);
			audioManager.GetComponent<FadeInMusic>().FadeOutClicked();
			StartCoroutine(BuyContinue());
		}
		else
		{
			// Play Error Sound
			buttonSFX.clip = listOfSFX[3];
			buttonSFX.volume = 0.8f;
			buttonSFX.pitch = 1.05f;
			buttonSFX.Play();
		}
	}

	/// <summary>
	/// The currency is deducted and saved before any wait, so the cost is paid even if the scene
	/// change is interrupted. WaitForSeconds follows Time.timeScale, unlike the unscaled fades
	/// below; the two half-second waits give about one second before loading.
	/// </summary>
	IEnumerator BuyContinue()
	{
		upgradeCurrency = upgradeCurrency - 200;

		PlayerPrefs.SetInt("upgradeCurrency", upgradeCurrency);
		currencyText.text = upgradeCurrency.ToString();

		// continuingGame 1 together with playerLives 3 and saveExists 1 describes a resumed run to
		// whatever reads these keys after the map loads.
		PlayerPrefs.SetInt("continuingGame", 1);

		mainCamera.GetComponent<FadeInOut>().BeginFade(direction: 1, speed: 1f); // out
		yield return new WaitForSeconds(0.5f);

		buttonSFX.clip = listOfSFX[1];
		buttonSFX.volume = 0.5f;
		buttonSFX.pitch = 1.05f;
		buttonSFX.Play();

		PlayerPrefs.SetInt("playerLives", 3);
		PlayerPrefs.SetInt("saveExists", 1);
		
		// The panel's buttons stop responding for the last half second before the load.
		gameOverMenu.GetComponent<CanvasGroup>().interactable = false;
		
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("LoadingScreenMap");
	}
	#endregion

	#region Start Over

	/// <summary>
	/// StartCoroutine runs StartOver up to its first yield at once, so the camera fade and all save
	/// resets happen during this click, before the sound plays.
	/// </summary>
	public void StartOverClicked()
	{
		StartCoroutine(StartOver());
		
		buttonSFX.clip = listOfSFX[1];
		buttonSFX.volume = 0.5f;
		buttonSFX.pitch = 1.05f;
		buttonSFX.Play();
		
		if (gameManager.vibrationEnabled) VibrationManager.Vibrate(milliseconds: 10);
		audioManager.GetComponent<FadeInMusic>().FadeOutClicked();
	}

	/// <summary>
	/// Resets the run: lives back to 3, level index 0, and every level score and completion time
	/// set to 0.
	/// </summary>
	IEnumerator StartOver()
	{
		mainCamera.GetComponent<FadeInOut>().BeginFade(direction: 1, speed: 1f); // out

		// newGame is written only when the key has never existed, so a stored value is kept as it
		// is.
		if (!PlayerPrefs.HasKey("newGame")) PlayerPrefs.SetInt("newGame", 1);

		PlayerPrefs.SetInt("saveExists", 1);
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
		
		PlayerPrefs.SetInt("GameLevel1CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel2CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel3CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel4CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel5CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel6CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel7AsteroidFieldCompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel8BossCompletionTime", 0);

		yield return new WaitForSeconds(1f);
		SceneManager.LoadScene("LoadingScreenShipSelect");
	}
	#endregion

	#region Exit Game

	/// <summary>
	/// Like StartOverClicked, the coroutine's key writes happen immediately, before the sound and
	/// music fade are triggered.
	/// </summary>
	public void ExitGameClicked()
	{
		StartCoroutine(ExitGame());
		
		if (gameManager.vibrationEnabled) VibrationManager.Vibrate(milliseconds: 10);
		
		buttonSFX.clip = listOfSFX[1];
		buttonSFX.volume = 0.5f;
		buttonSFX.pitch = 1.05f;
		buttonSFX.Play();

		audioManager.GetComponent<FadeInMusic>().FadeOutClicked();
	}

	/// <summary>
	/// Performs the same save reset as StartOver, but loads the main-menu loading screen instead of
	/// ship selection.
	/// </summary>
	IEnumerator ExitGame()
	{
		mainCamera.GetComponent<FadeInOut>().BeginFade(direction: 1, speed: 1f); // out

		if (!PlayerPrefs.HasKey("newGame")) PlayerPrefs.SetInt("newGame", 1);
		
		PlayerPrefs.SetInt("saveExists", 1);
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
		
		PlayerPrefs.SetInt("GameLevel1CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel2CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel3CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel4CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel5CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel6CompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel7AsteroidFieldCompletionTime", 0);
		PlayerPrefs.SetInt("GameLevel8BossCompletionTime", 0);

		yield return new WaitForSeconds(1f);
		SceneManager.LoadScene("LoadingScreenMainMenu");
	}
	#endregion
	
	#region References
	/// <summary>
	/// Each handler passes a fixed address to Application.OpenURL, which opens it outside the game.
	/// </summary>
	public void PortfolioArtistClicked()
	{
		Application.OpenURL(url: "http://artist-portfolio.example");
	}

	public void PortfolioProgrammerClicked()
	{
		Application.OpenURL(url: "http://programmer-portfolio.example");
	}
	
	public void PortfolioUXClicked()
	{
		Application.OpenURL(url: "http://ux-portfolio.example");
	}
	
	public void PortfolioProducerClicked()
	{
		Application.OpenURL(url: "http://www.producer-portfolio.example/");
	}
	
	#endregion

	#region Fades
	/// <summary>
	/// Alpha drops by 3 per unscaled second, so a full fade from 1 takes about 0.33 s even while
	/// the game is paused. At 60 fps that is 0.05 per frame and 20 frames. CanvasGroup clamps alpha
	/// at 0, so the loop ends exactly there and the object is then deactivated.
	/// </summary>
	private IEnumerator FadeOutElement(CanvasGroup canvasGroupOut)
    {
        while (canvasGroupOut.alpha > 0)
        {
            canvasGroupOut.alpha -= Time.unscaledDeltaTime * 3;
            yield return null;
        }
        canvasGroupOut.interactable = false;

        if (canvasGroupOut.alpha <= 0)
            canvasGroupOut.gameObject.SetActive(false);
    }

    /// <summary>
    /// This mirrors FadeOutElement but leaves the object active. Buttons become interactable only
    /// after alpha reaches 1, so they ignore clicks while the panel is still fading in.
    /// </summary>
    private IEnumerator FadeInElement(CanvasGroup canvasGroupIn)
    {
        while (canvasGroupIn.alpha < 1)
        {
            canvasGroupIn.alpha += Time.unscaledDeltaTime * 3;
            yield return null;
        }

        canvasGroupIn.interactable = true;
    }
	#endregion

	/// <summary>
	/// The else-if chain starts at most one fade per frame in the order game over, victory,
	/// credits; a second raised flag is handled on the following frame.
	/// </summary>
	void Update()
	{
		if (fadeGameOver) GameOverFadeIn();
		else if (fadeVictory) VictoryMenuFadeIn();
		else if (fadeCredits) CreditsMenuFadeIn();
	}
}
