using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CnControls;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions;

/// <summary>
/// Drives the tutorial as a timer-gated state machine over tutorialStep 0 to 8. Each step opens its
/// board on one pass, then closes it on a later pass once its action is done; ChangeStep moves to
/// the next step after a short delay.
/// </summary>
public class TutorialStepByStep : MonoBehaviour
{
    //Declarations
    Text tutorialTitle, tutorialBody;
    GameObject tutorialDisplay;

    /// <summary>
    /// Only ever increases, by one per ChangeStep. Values past 8 match no step, so TutorialSteps
    /// then does nothing.
    /// </summary>
    int tutorialStep = 0;
    /// <summary>
    /// tutorialStepActive is never set to true in this class, so every step check depends only on
    /// tutorialStep and fadeStarted.
    /// </summary>
    bool tutorialStepActive = false, fadeStarted = false;
    public float fadeSpeed = 1.5f;
    bool canChangeStep = false;
    bool actionCompleted = false;

    /// <summary>
    /// While true, Update polls ActionToContinue every frame, even when the timer is still running.
    /// </summary>
    bool needActionToContinue = false;

    public float timeBeforeTutorialStart = 3f; //How long to wait (seconds) before activating the tutorial, after the start transition.
    float tutorialTimer = 0;
    public float timeBetweenSteps = 2f; //Default time (seconds) between steps.
    public float stepTimer = 10f; //Default time (seconds) to give the player to do a certain action.

    Button pauseButton;

    GameObject gameManager, weaponBoost;
    PlayerControls playerControlsScript;
    FadeInMusic fadeMusic;
    FadeInOut fadeScript;

    /// <summary>
    /// Set once in step 4 so DelayEnableCollider is started a single time, even though step 4's
    /// check runs every frame.
    /// </summary>
    bool powerUpEnabled = false; //Allows power-up to be spawned on step 4 and prevents it from being spawned again.

    void Start()
    {
        tutorialTitle = GameObject.Find("TextTutorialTitle").GetComponent<Text>();
        tutorialBody = GameObject.Find("TextTutorialBody").GetComponent<Text>();
        tutorialDisplay = GameObject.Find("TutorialDisplay");
        // Each Find here returns null if that object is missing from the scene, and the
        // GetComponent chained after it then throws. The tutorial scene must contain all of these
        // names.
        playerControlsScript = GameObject.Find("Player").GetComponent<PlayerControls>();
        weaponBoost = GameObject.Find("WeaponBoost");
        playerControlsScript.SetSelectedWeapon(1); //Sets the weapon to blasters.
        pauseButton = GameObject.Find("ButtonPause").GetComponent<Button>();

        gameManager = GameObject.Find("GameManager");

        fadeMusic = GameObject.Find("AudioManager").GetComponent<FadeInMusic>();
        fadeScript = GameObject.Find("Main Camera").GetComponent<FadeInOut>();

        // Set in Start so the GameManager sees it before the player can act in the tutorial.
        gameManager.GetComponent<GameManager>().isTutorial = true; /*Prevents enemies from spawning using the regular wave spawning system,
                                                                   enables power-up spawning, prevents normal collectables from spawning*/

        weaponBoost.GetComponent<Collider>().enabled = false; //Prevents player from destroying the weapon boost before tutorial gets to the collectable step of the tutorial.
        // With the collider disabled and not a trigger, the pickup can't be collected until
        // DelayEnableCollider turns both back on in step 4.
        weaponBoost.GetComponent<Collider>().isTrigger = false;
    }

    /// <summary>
    /// Awake runs before Start, so the first Update already sees the start delay. If Awake does not
    /// set it, tutorialTimer stays 0 and the welcome board opens on the first frame.
    /// </summary>
    void Awake()
    {
        //Sets the timer to delay at tutorial startup so there is a slight pause between tutorial start and the first actual step.
        tutorialTimer = timeBeforeTutorialStart;
    }

    //Steps with a description to the step and what to do if the player has performed an action.
    void TutorialSteps()
    {       
        /*RULES FOR STEP CHANGE:
        Needs fadeStarted to be false, tutorialStepActive to be false.
        Needs to set fadeStarted to true, transition to board on.*/
        
        /*RULES FOR CLOSING STEP
        Needs to be fadeStarted, actionCompleted to close step.
        Needs to set fadeStarted to false, reset actionCompleted to false, start fading out tutorial board, start the StartStep coroutine.*/

        if (!tutorialStepActive && tutorialStep == 0) //Welcome
        {
            // The welcome board has no action. It closes on the pass after stepTimer runs out,
            // whatever the player does.
            if (!fadeStarted)
            {
                tutorialTitle.text = "Welcome to Solar Shooter!";
                tutorialBody.text = "In this tutorial stage you will learn the basics of all the most important features in the game.";
                TransitionHelper.TransitionIn(tutorialDisplay);
                tutorialTimer = stepTimer;
                fadeStarted = true;
            }
            else if (fadeStarted)
            {
                TransitionHelper.TransitionOut(tutorialDisplay);
                tutorialTimer = timeBetweenSteps;
                fadeStarted = false;
                // tutorialTimer is set to timeBetweenSteps here, which is longer than ChangeStep's
                // 0.7 s wait. So the step number has already moved on by the time TutorialSteps
                // runs again.
                StartCoroutine(ChangeStep());
            }
        }

        if (!tutorialStepActive && tutorialStep == 1) //Movement
        {
            if (!fadeStarted)
            {
                tutorialTitle.text = "Basic movement";
                tutorialBody.text = "To move your ship, use the virtual joystick in the left corner.\n\nTry it now!";
                TransitionHelper.TransitionIn(tutorialDisplay);
                needActionToContinue = true;
                actionCompleted = false;
                tutorialTimer = stepTimer;
                fadeStarted = true;
            }
            else if (fadeStarted && actionCompleted)
            {
                TransitionHelper.TransitionOut(tutorialDisplay);
                tutorialTimer = timeBetweenSteps;
                fadeStarted = false;
                actionCompleted = false;
                StartCoroutine(ChangeStep());
            }
            else
            {
                // Action not done yet: check again in 3 s. ActionToContinue shortens this to 4 s
                // or 0 once the action happens.
                tutorialTimer = 3f;
            }
        }

        if (!tutorialStepActive && tutorialStep == 2) //Shooting
        {
            if (!fadeStarted)
            {
                tutorialTitle.text = "Shooting";
                tutorialBody.text = "To use your ship's weapon, use the virtual joystick in the right corner.\n\nTry it now!";
                TransitionHelper.TransitionIn(tutorialDisplay);
                needActionToContinue = true;
                actionCompleted = false;
                tutorialTimer = stepTimer;
                fadeStarted = true;
            }
            else if (fadeStarted && actionCompleted)
            {
                TransitionHelper.TransitionOut(tutorialDisplay);
                tutorialTimer = timeBetweenSteps;
                fadeStarted = false;
                actionCompleted = false;
                StartCoroutine(ChangeStep());
            }
            else
            {
                tutorialTimer = 3f;
            }
        }

        if (!tutorialStepActive && tutorialStep == 3) //Enemies
        {
            if (!fadeStarted)
            {
                tutorialTitle.text = "Enemies";
                tutorialBody.text = "Use your newfound abilities to take down an enemy ship.";
                TransitionHelper.TransitionIn(tutorialDisplay);
                // Assumes this spawn fills NewWave.arrayOfEnemies[0], which step 3's completion
                // check reads.
                gameManager.GetComponent<EnableEnemy1>().Spawn();
                needActionToContinue = true;
                actionCompleted = false;
                tutorialTimer = stepTimer;
                fadeStarted = true;
            }
            else if (fadeStarted && actionCompleted)
            {
                TransitionHelper.TransitionOut(tutorialDisplay);
                tutorialTimer = timeBetweenSteps;
                fadeStarted = false;
                actionCompleted = false;
                StartCoroutine(ChangeStep());
            }
            else
            {
                tutorialTimer = 3f;
            }
        }

        if (!tutorialStepActive && tutorialStep == 4) //Power-ups
        {
            if (!fadeStarted)
            {
                tutorialTitle.text = "Power-ups";
                tutorialBody.text = "Sometimes when you destroy enemies, power-ups appear.\nThey range from health refills and weapon upgrades, to score boosts.";
                TransitionHelper.TransitionIn(tutorialDisplay);
                needActionToContinue = true;
                actionCompleted = false;
                tutorialTimer = stepTimer;
                fadeStarted = true;
            }
            else if (fadeStarted && actionCompleted)
            {
                TransitionHelper.TransitionOut(tutorialDisplay);
                tutorialTimer = timeBetweenSteps;
                fadeStarted = false;
                actionCompleted = false;
                StartCoroutine(ChangeStep());
            }
            else
            {
                tutorialTimer = 3f;
            }
        }

        if (!tutorialStepActive && tutorialStep == 5) //Weapon upgrades
        {
            if (!fadeStarted)
            {
                tutorialTitle.text = "Weapon upgrades";
                tutorialBody.text = "Weapon upgrades grant you temporary boosts. Use the weapon upgrade to take down this group of enemies.";
                TransitionHelper.TransitionIn(tutorialDisplay);
                StartCoroutine(SpawnEnemies());
                needActionToContinue = true;
                actionCompleted = false;
                tutorialTimer = stepTimer;
                fadeStarted = true;
            }
            else if (fadeStarted && actionCompleted)
            {
                TransitionHelper.TransitionOut(tutorialDisplay);
                tutorialTimer = timeBetweenSteps;
                fadeStarted = false;
                actionCompleted = false;
                StartCoroutine(ChangeStep());
            }
            else
            {
                tutorialTimer = 3f;
            }
        }

        if (!tutorialStepActive && tutorialStep == 6) //Dashing
        {
            if (!fadeStarted)
            {
                tutorialTitle.text = "Dashing";
                tutorialBody.text = "You also have the ability to dash. Move your ship in a direction and shake your device. Try it out!";
                TransitionHelper.TransitionIn(tutorialDisplay);
                needActionToContinue = true;
                actionCompleted = false;
                tutorialTimer = stepTimer;
                fadeStarted = true;
            }
            else if (fadeStarted && actionCompleted)
            {
                TransitionHelper.TransitionOut(tutorialDisplay);
                tutorialTimer = timeBetweenSteps;
                fadeStarted = false;
                actionCompleted = false;
                StartCoroutine(ChangeStep());
            }
            else
            {
                tutorialTimer = 3f;
            }
        }

        if (!tutorialStepActive && tutorialStep == 7) //Smashing
        {
            if (!fadeStarted)
            {
                tutorialTitle.text = "Smashing";
                tutorialBody.text = "If you dash into an enemy you will take less damage. Try it out!";
                // blasterDamage is left at 0 afterwards. The scene is unloaded in step 8, so later
                // levels never see it.
                playerControlsScript.blasterDamage = 0f; //Prevents damage being done to the enemy through blasters in this step.
                gameManager.GetComponent<EnableEnemy1>().Spawn();
                TransitionHelper.TransitionIn(tutorialDisplay);
                needActionToContinue = true;
                actionCompleted = false;
                tutorialTimer = stepTimer;
                fadeStarted = true;
            }
            else if (fadeStarted && actionCompleted)
            {
                TransitionHelper.TransitionOut(tutorialDisplay);
                tutorialTimer = timeBetweenSteps;
                fadeStarted = false;
                actionCompleted = false;
                StartCoroutine(ChangeStep());
            }
            else
            {
                tutorialTimer = 3f;
            }
        }

        if (!tutorialStepActive && tutorialStep == 8) //Completion
        {
            if (!fadeStarted)
            {
                tutorialTitle.text = "Tutorial completed";
                tutorialBody.text = "If you wish to play through the tutorial again it can be accessed from the main menu.\n\nReturning to the menu screen.";
                TransitionHelper.TransitionIn(tutorialDisplay);
                tutorialTimer = stepTimer;
                fadeStarted = true;
            }
            else if (fadeStarted)
            {
                TransitionHelper.TransitionOut(tutorialDisplay);
                // Step 8 both loads the menu through TutorialComplete and starts ChangeStep.
                // tutorialStep becomes 9, so no step code runs again before the scene changes.
                fadeScript.BeginFade(1, 0.3f);
                fadeMusic.FadeOutClicked();
                StartCoroutine(TutorialComplete());
                tutorialTimer = timeBetweenSteps;
                fadeStarted = false;
                StartCoroutine(ChangeStep());
            }
        }
    }

    void ActionToContinue()
    {
        switch (tutorialStep) //Uses the tutorialStep variable to identify which ActionToContinue cases to run.
        {
            case 1:
                //Movement
                Vector3 movementInput = new Vector3(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"), 0);
                // Squared length above 0.001, so the stick has to move past about 0.03. This
                // ignores tiny noise near the centre.
                if (movementInput.sqrMagnitude > 0.001f)
                {
                    actionCompleted = true;
                    needActionToContinue = false;
                    // 4 s keeps the board readable after success before the step-closing pass
                    // runs.
                    tutorialTimer = 4f;
                }
                break;

            case 2:
                //Shooting
                Vector3 shootInput = new Vector3(CnInputManager.GetAxis("AimHorizontal"), CnInputManager.GetAxis("AimVertical"), 0);
                if (shootInput.sqrMagnitude > 0.001f)
                {
                    actionCompleted = true;
                    needActionToContinue = false;
                    tutorialTimer = 4f;
                }
                break;

            case 3:
                //Killing enemy 
                if (!NewWave.arrayOfEnemies[0].gameObject.activeSelf) //If the first enemy of tutorial is not active
                {
                    // The pickup is moved to the dead enemy's spot. Its collider stays off until
                    // step 4, so it can't be grabbed early.
                    weaponBoost.SetActive(true); //Spawns the power-up in the position of the tutorial enemy, but only after it's killed so the player can't accidentally collect it.
                    weaponBoost.transform.position = NewWave.arrayOfEnemies[0].gameObject.transform.position; //Spawns the power-up in the position of the tutorial enemy.
                    actionCompleted = true;
                    needActionToContinue = false;
                    tutorialTimer = 4f;
                }
                break;

            case 4:
                //Picking up power-up

                //This fragment of code prevents the power-up from spawning before the board has transitioned in completely/alpha is 1.
                if (!powerUpEnabled && tutorialDisplay.GetComponent<CanvasGroup>().alpha == 1)
                {
                        StartCoroutine(DelayEnableCollider()); //Waits two seconds to ensure full transition has completed before enabling the collider.
                        powerUpEnabled = true; //OncePowerUp has came up on the game once, this flag prevents the code from running again.
                }

                //This fragment of code waits for the player to collect a weapon upgrade power-up.
                if (playerControlsScript.powerWeapon)
                {
                    actionCompleted = true;
                    needActionToContinue = false;
                    // Timer set to 0, so the step-closing pass runs on the next frame.
                    tutorialTimer = 0;
                }
                break;

            case 5:
                //Killing enemies
                if (!NewWave.arrayOfEnemies[0].gameObject.activeSelf && !NewWave.arrayOfEnemies[1].gameObject.activeSelf && !NewWave.arrayOfEnemies[2].gameObject.activeSelf) //If first three enemies are not active
                {
                    actionCompleted = true;
                    needActionToContinue = false;
                    tutorialTimer = 0;
                }
                break;

            case 6:
                //Dashing
                if (playerControlsScript.dashActive) //If dash is active
                {
                    actionCompleted = true;
                    needActionToContinue = false;
                    tutorialTimer = 0;
                }
                break;
                
            case 7:
                //Smashing
                if (!NewWave.arrayOfEnemies[0].gameObject.activeSelf) //If the first enemy gets destroyed, so it works as it does in gameplay.
                {
                    actionCompleted = true;
                    needActionToContinue = false;
                    tutorialTimer = 0;
                }
                break;
        }
    }

    //Gives a slight delay before activating the power-up collider so the transition has time to finish (which is when power-up appears)
    IEnumerator DelayEnableCollider()
    {
        // The board is shown from the moment alpha reaches 1, so these 2 s are extra time on top
        // of the transition.
        yield return new WaitForSeconds(2f); //Wait for the transition to complete one way or another.
        weaponBoost.GetComponent<Collider>().enabled = true;
        weaponBoost.GetComponent<Collider>().isTrigger = true;
    }

    //Coroutine for changing the tutorialStep variable.
    IEnumerator ChangeStep()
    {
        yield return new WaitForSeconds(0.7f); //Gives this coroutine a very slight delay after loading the next tutorial step or else it becomes extremely obscure and difficult to predict when the tutorialStep variable is being changed.
        tutorialStep++;
        // canChangeStep is written here but never read in this class.
        canChangeStep = false;
    }

    //Game completion coroutine, when the player completes the tutorial steps they are brought back to the main menu.
    IEnumerator TutorialComplete()
    {
        // Disabled before the wait, so the player can't pause during the 3.5 s before the menu
        // loads.
        pauseButton.interactable = false; //Prevents player from pausing the game to make loading the main menu less complicated.
        yield return new WaitForSeconds(3.5f); //Wait for the transition to complete one way or another.
        SceneManager.LoadScene("LoadingScreenMainMenu"); //Once completion is done and the wait is also done, it proceeds to send the player back to the main menu.
    }

    //These two coroutines enable and disable the canvas group for the tutorial boards.
    IEnumerator FadeOutElement(CanvasGroup canvasGroupOut)
    {
        canvasGroupOut.alpha = 1;
        // The last frame can push alpha slightly below 0; CanvasGroup clamps it to the 0–1 range.
        // With fadeSpeed 1.5 the fade takes about 0.67 s.
        while (canvasGroupOut.alpha > 0)
        {
            canvasGroupOut.alpha -= Time.deltaTime * fadeSpeed;
            yield return null;
        }
        canvasGroupOut.interactable = false;
        yield return canvasGroupOut.interactable;
    }

    IEnumerator FadeInElement(CanvasGroup canvasGroupIn)
    {
        canvasGroupIn.alpha = 0;
        while (canvasGroupIn.alpha < 1)
        {
            canvasGroupIn.alpha += Time.deltaTime * fadeSpeed;
            yield return null;
        }
        canvasGroupIn.interactable = true;
        yield return canvasGroupIn.interactable;
    }

    //Spawns the three enemies needed for the boost test.
    IEnumerator SpawnEnemies()
    {
        // Three separate Spawn calls 0.2 s apart. Step 5's check assumes they fill enemy slots 0,
        // 1 and 2.
        gameManager.GetComponent<EnableEnemy1>().Spawn();
        yield return new WaitForSeconds(0.2f);
        gameManager.GetComponent<EnableEnemy1>().Spawn();
        yield return new WaitForSeconds(0.2f);
        gameManager.GetComponent<EnableEnemy1>().Spawn();
    }

    void Timers()
    {
        //Counts down the timer that delays the next tutorial step.
        if (tutorialTimer > 0)
        {
            // Can end slightly below 0. Update only checks <= 0, so this is fine.
            tutorialTimer -= Time.deltaTime;
        }
    }

    void Update()
    {
        // TutorialSteps runs only once the countdown is finished. Each branch resets
        // tutorialTimer, so a step changes state at most once per countdown.
        if (tutorialTimer <= 0)
        {
            TutorialSteps(); //Runs all tutorial steps
        }

        if (needActionToContinue)
        {
            ActionToContinue(); //Runs all actions that prompt progression to the next step.
        }
        Timers(); //Contains all timers associated to the tutorial.
    }

}
