/*
 * Runs the level's start screen. Start freezes time and fades in the "StartMenu" canvas group, and
 * Update then polls both joysticks. When both sticks are deflected in the same frame, time resumes
 * and the menu fades out. enableMenu acts as a one-shot flag: PauseTheGame flips isPaused and sets
 * the flag, and the next Update calls GamePaused, which runs the matching fade and clears the
 * flag.
 */
using UnityEngine;
using System.Collections;

public class StartGame : MonoBehaviour {

    CanvasGroup pauseMenu;

    [TextArea(6, 10)]
    public string scriptDescription = "This is the script that controls the start screen when you first load a level. You have to touch both joysticks to start the game.\n\n" +
        "Authors:\n" +
        "Alex Sample, S0000000 - Lead programmer";

    bool isPaused = true;

    bool enableMenu = false;

    bool startGame = false;

    void Start() {
        pauseMenu = GameObject.Find("StartMenu").GetComponent<CanvasGroup>();

        // A timeScale of 0 stops scaled time, so the fades below rely on unscaled time.
        Time.timeScale = 0;
        GamePaused();
    }

    /// <summary>
    /// Start calls this directly for the first fade-in. After that, it runs only when enableMenu is
    /// set.
    /// </summary>
    void GamePaused() {
        if (isPaused) {
            StartCoroutine(FadeInElement(pauseMenu));
            enableMenu = false;
        }
        else if (!isPaused) {
            StartCoroutine(FadeOutElement(pauseMenu));
            enableMenu = false;
        }
    }

    public void PauseTheGame() {
        if (isPaused) {
            isPaused = false;
            enableMenu = true;
        }
        else if (!isPaused) {
            isPaused = true;
            enableMenu = true;
        }
    }

    void GameStart() {
        Vector3 moveVector = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"), 0.0f);
        Vector3 aimVector = new Vector3(CnControls.CnInputManager.GetAxis("AimHorizontal"), CnControls.CnInputManager.GetAxis("AimVertical"), 0.0f);

        // A squared length above 0.00001 means a stick length above about 0.0032, which is almost
        // any touch. Both sticks must pass this test in the same frame.
        if (moveVector.sqrMagnitude > 0.00001f && aimVector.sqrMagnitude > 0.00001f) {
            PauseTheGame();
            Time.timeScale = 1;
            // Setting startGame stops Update from polling the sticks again, so this start happens
            // only once.
            startGame = true;
        }
    }

    IEnumerator FadeOutElement(CanvasGroup canvasGroupOut) {
        canvasGroupOut.alpha = 1;
        while (canvasGroupOut.alpha > 0) {
            // At 3 alpha per unscaled second, a full fade takes about a third of a second, even
            // while timeScale is 0.
            canvasGroupOut.alpha -= Time.unscaledDeltaTime * 3;
            yield return null;
        }
        canvasGroupOut.interactable = false;
        yield return canvasGroupOut.interactable;
    }

	IEnumerator FadeInElement (CanvasGroup canvasGroupIn) {
        canvasGroupIn.alpha = 0;
        while (canvasGroupIn.alpha < 1) {
            canvasGroupIn.alpha += Time.unscaledDeltaTime * 3;
            yield return null;
        }
        canvasGroupIn.interactable = true;
        yield return canvasGroupIn.interactable;
    }

    void Update() {
        // The menu check runs before GameStart, so the fade-out requested by a stick touch begins
        // on the following frame.
        if (enableMenu)
            GamePaused();
        if (!startGame)
            GameStart();
    }
}
