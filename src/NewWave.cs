/*
 * Runs one level of a wave-based game. Awake picks a spawning coroutine from the planet object's
 * name. In most branches that coroutine spawns a wave's enemies through EnableEnemy components,
 * adds to a progress counter, and polls the static arrayOfEnemies list every five seconds until no
 * entry is active, then calls CreateNewWave. Below wave 4, CreateNewWave computes targets one grid
 * further along negative Z and raises currentWave, and Update then eases the camera, player,
 * colliders, pooled objects and power-up parent toward those targets each frame. After wave 4,
 * CreateNewWave flags the level as complete, and Update starts LevelComplete once; it shows the
 * end text, flies the ship to the end marker and loads the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewWave : MonoBehaviour
{
    // Scripts, objects, gameobjects, etc.
    GameManager gameManager;
    GameUIButtons gameUIScript;
    FadeInOut fadeScript;
    PlayerShield playerShieldSript;
    ScoreManager scoreManager;
    private CanvasGroup waveUI;
    private Text waveText;
    private Image progressBar;
    private Button pauseButton;
    private Transform thePlayer;
    private Transform screenEdgeColliders;
    private Transform pooledObjects;
    public GameObject miniBoss1;
    public GameObject boss;
    private Transform mainCamera;
    private Transform transformEnd;
    /// <summary>
    /// The planet's object name selects the spawning schedule in Awake and CreateNewWave, and
    /// beginWave2 places its mini-boss clone at the planet's position and rotation.
    /// </summary>
    public Transform planet;
    /// <summary>
    /// Static, so every NewWave and any other class share one list; Awake replaces it with an empty
    /// list. enemiesLeft counts only entries whose own GameObject is active, so inactive entries
    /// never hold a wave open.
    /// </summary>
    public static System.Collections.Generic.List<Transform> arrayOfEnemies;
    private AudioSource backgroundMusic;
    public AudioSource audioSource;
    private Transform powerParent;

    /// <summary>
    /// The inspector range stops at 4, but CreateNewWave sets currentWave to 5 when the level ends;
    /// SwitchWave and DisplayWaveUI treat 5 as having no further wave.
    /// </summary>
    [Header("Wave settings")]
    [Range(1, 4)]
    public int currentWave = 1;
    /// <summary>
    /// Set in the inspector and separate from the tutorial planet name that Awake checks; when true
    /// it stops the wave banners and the per-frame progress bar update.
    /// </summary>
    public bool isTutorial = false;
    
    /// <summary>
    /// allEnemiesCleared is only ever set back to false in this class, at the end of a wave switch.
    /// </summary>
    [Header("Can change wave?")]
    // Bools used to check if travel to next wave can begin.
    [ReadOnly]
    public bool allEnemiesCleared = false;
    /// <summary>
    /// creatingWave: while true, Update calls CreateNewWave every frame until that call clears it;
    /// DebugNextWave sets it.
    /// </summary>
    [ReadOnly]
    public bool creatingWave = false;
    /// <summary>
    /// switchingWave: set by CreateNewWave and cleared by SwitchWave once the camera arrives; while
    /// true, Update calls SwitchWave every frame.
    /// </summary>
    [ReadOnly]
    public bool switchingWave = false;
    /// <summary>
    /// levelComplete: set by CreateNewWave after the last wave and cleared by Update right after it
    /// starts LevelComplete, so that coroutine starts only once.
    /// </summary>
    [ReadOnly]
    public bool levelComplete = false;
    /// <summary>
    /// Set by DisplayWaveUIGameOver; while true, SwitchWave does nothing, so a wave switch in
    /// progress stops where it is.
    /// </summary>
    public bool gameOver = false;
    /// <summary>
    /// True only when Awake starts the Planet 8 schedule; it selects the boss sound and end text
    /// and the currency payout in LevelComplete.
    /// </summary>
    private bool isBoss = false;

    // Level progress var - A var used to keep track of the level progress. 
    private float levelProgress = 0f;
    /// <summary>
    /// Most spawn calls in beginWave1 to beginWave4 add 1 to levelProgress, and the mini-boss adds
    /// 10. maxLevelProgress is the matching total for the whole level, which each of those
    /// schedules sets again at the start of every wave.
    /// </summary>
    private float maxLevelProgress = 0f;
    
    /// <summary>
    /// Both rates are used as Lerp factors multiplied by Time.deltaTime, not as durations, so
    /// larger values finish a switch sooner. timeShipLevelSwitch moves only the player; the other
    /// rate moves everything else. Each switch moves every target distanceBetweenWaveGrids toward
    /// negative Z.
    /// </summary>
    [Header("Cinematic settings")]
    // Variables regarding the cinematic part of traveling through waves.
    // Speed variables for position of object changes.
    [Range(0.1f, 20f)]
    public float timeBetweenLevelSwitch = 3f;
    [Range(0.1f, 20f)]
    public float timeShipLevelSwitch = 4f;
    // Distance for object to travel down the Z axis when traveling through a wave.
    [Range(1f, 50f)]
    public float distanceBetweenWaveGrids = 10f;
    /// <summary>
    /// Set by LevelComplete; from then on Update calls EndAnimation every frame.
    /// </summary>
    private bool endAnimation = false;

    /// <summary>
    /// Start applies initialScreenSize to all three axes of the edge colliders' scale, and each
    /// wave switch adds screenIncreaseAmount per axis. With 0.4 and 0.2 the scale becomes about
    /// 0.6, 0.8 and 1.0 for waves 2, 3 and 4.
    /// </summary>
    [Header("Screen edge colliders settings")]
    // Initial screen size for new wave calculation, and the amount the screen size has to increase each wave.
    [Range(0f, 1f)]
    public float initialScreenSize = 0.4f;
    [Range(0f, 1f)]
    public float screenIncreaseAmount = 0.2f;

    // Timers
    private float moveTimer = 0f;

    // Debug mode
    [Header("Testing modus")]
    public bool testMode = false;
    /// <summary>
    /// Makes EndAnimation start the propulsion sound only once, on the first frame the ship moves.
    /// </summary>
    private bool endBegun = false;

    // Vector3's used for the calculations of new postions.
	private Vector3 newCameraPosition = Vector3.zero;
    /// <summary>
    /// CreateNewWave writes these targets and SwitchWave reads them every frame; a switch that runs
    /// without a fresh CreateNewWave reuses the previous values.
    /// </summary>
    private Vector3 newPlayerPosition = Vector3.zero;
    private Vector3 newEdgeColliderPosition = Vector3.zero;
    private Vector3 newEdgeColliderScale = Vector3.zero;
    private Vector3 newPooledObjectsPosition = Vector3.zero;
    private Vector3 newPowerParentPosition = Vector3.zero;

    /// <summary>
    /// Looks up scene objects by name. GameObject.Find returns null for a missing or inactive
    /// object, and the chained GetComponent call then throws, so each named object must exist and
    /// be active when the scene loads. Awake has already run, so the spawning coroutine is already
    /// started when these lookups happen.
    /// </summary>
    void Start()
    {
        thePlayer = GameObject.Find("Player").GetComponent<Transform>();
        screenEdgeColliders = GameObject.Find("ScreenEdgeColliders").GetComponent<Transform>();
        // The starting scale is set here, before any switch adds screenIncreaseAmount to it.
        screenEdgeColliders.localScale = new Vector3(initialScreenSize, initialScreenSize, initialScreenSize);
        pooledObjects = GameObject.Find("PooledObjects").GetComponent<Transform>();
        playerShieldSript = thePlayer.gameObject.GetComponent<PlayerShield>();
        transformEnd = GameObject.Find("TransformEnd").GetComponent<Transform>();
        mainCamera = GameObject.Find("Main Camera").GetComponent<Transform>();
        backgroundMusic = GameObject.Find("AudioManager").GetComponent<AudioSource>();
        fadeScript = GameObject.Find("Main Camera").GetComponent<FadeInOut>();
        // Finds the canvas group that holds the wave texts, sets it to invisible. Finds text object
        waveUI = GameObject.Find("WaveUI").GetComponent<CanvasGroup>();
        waveText = GameObject.Find("WaveText").GetComponent<Text>();
        // The banner starts hidden and not interactable; DisplayWaveUI raises its alpha only while
        // text is shown.
        waveUI.alpha = 0f;
        waveUI.interactable = false;
        progressBar = GameObject.Find("ProgressBar").GetComponent<Image>();
        pauseButton = GameObject.Find("ButtonPause").GetComponent<Button>();
        // Manager for gameduration, score, currency, etc.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
        gameUIScript = GameObject.Find("UI Canvas").GetComponent<GameUIButtons>();

        // Shows the banner for the starting wave; CreateNewWave starts the later banners, and
        // LevelComplete starts the end text.
        StartCoroutine(DisplayWaveUI());
        // Powerup parent
        powerParent = GameObject.Find("PowerupParent").transform;
    }

    /// <summary>
    /// Runs before Start, so the shared enemy list is reset before beginWave2 adds its mini-boss to
    /// it. The planet name selects one of five schedules: planets 2 and 3 share beginWave2, and
    /// planets 4 to 6 share beginWave3. Test mode and the tutorial planet start none, and an
    /// unrecognised name only logs a message.
    /// </summary>
    void Awake()
    {
        arrayOfEnemies = new System.Collections.Generic.List<Transform>();
        // In test mode no wave coroutine runs, so waves advance only through DebugNextWave or
        // other callers of CreateNewWave.
        if (testMode)
        { // Debugging/testing of spawning enemies
            Debug.Log("Debug mode enabled. Press keys Z, X, C, V and B to spawn enemies 1, 2, 3, 4, and 5 respectively");
            return;
        }
        else
        {   // Use the planet name as a means to check which wave to begin spawning from
            if (planet.gameObject.name == "Planet 1") StartCoroutine(beginWave1(currentWave));
            else if (planet.gameObject.name == "Planet 2") StartCoroutine(beginWave2(currentWave));
            else if (planet.gameObject.name == "Planet 3") StartCoroutine(beginWave2(currentWave));
            else if (planet.gameObject.name == "Planet 4") StartCoroutine(beginWave3(currentWave));
            else if (planet.gameObject.name == "Planet 5") StartCoroutine(beginWave3(currentWave));
            else if (planet.gameObject.name == "Planet 6") StartCoroutine(beginWave3(currentWave));
            else if (planet.gameObject.name == "Planet 7") StartCoroutine(beginWave4(currentWave));
            else if (planet.gameObject.name == "Planet 8")
            {
                StartCoroutine(beginWave5(currentWave));
                // isBoss is set after the coroutine starts, but before Start runs, so the first
                // DisplayWaveUI already sees it.
                isBoss = true;
            }
            else if (planet.gameObject.name == "Planet Tutorial") return;
            else
            {
                Debug.Log("Error, the name of the planet object does not match the naming structure of the project's planets. Have you forgotten to place the planet of the level in the planet slot?");
            }
        }
    }

    /// <summary>
    /// Called once a wave's enemies are gone, either by the spawning coroutine or by Update while
    /// creatingWave is set. Below wave 4 it stores the next targets, raises currentWave and starts
    /// that wave's spawning and banner while SwitchWave moves the scene. At wave 4 or above it ends
    /// the level instead. It disables controls and sets godMode, which only SwitchWave undoes.
    /// </summary>
    public void CreateNewWave()
    {
        // Disable the player's controls while the new will is begin created
        gameManager.GetComponent<GameManager>().controlsEnabled = false;
        playerShieldSript.godMode = true;
        // A currentWave of 4 or more takes the ending branch, so the wave-4 schedule's closing
        // call ends the level.
        if (currentWave < 4)
        {
            // Each target is the object's current position moved distanceBetweenWaveGrids along
            // negative Z, keeping x and y. For example, a camera at z = -10 with the default of 10
            // heads to z = -20.
            newCameraPosition = new Vector3(mainCamera.position.x, mainCamera.position.y, mainCamera.position.z - distanceBetweenWaveGrids);
            newPlayerPosition = new Vector3(thePlayer.position.x, thePlayer.position.y, thePlayer.position.z - distanceBetweenWaveGrids);
            newPooledObjectsPosition = new Vector3(pooledObjects.position.x, pooledObjects.position.y, pooledObjects.position.z - distanceBetweenWaveGrids);
            newEdgeColliderPosition = new Vector3(screenEdgeColliders.position.x, screenEdgeColliders.position.y, screenEdgeColliders.position.z - distanceBetweenWaveGrids);
            // The scale target grows from the current scale, not from the previous target, so a
            // switch that stopped short carries its shortfall into the next one.
            newEdgeColliderScale = new Vector3(screenEdgeColliders.localScale.x + screenIncreaseAmount, screenEdgeColliders.localScale.y + screenIncreaseAmount, screenEdgeColliders.localScale.z + screenIncreaseAmount);
            newPowerParentPosition = new Vector3(powerParent.position.x, powerParent.position.y, powerParent.position.z - distanceBetweenWaveGrids);
            // Checks to see if the new positions have also not become zero, as that could mean the new position wasn't correctly calculated.
            if (newCameraPosition != Vector3.zero)
            {
                // Add 1 to the current wave - Purely for the purpose of making sure the right scripts are being used.
                currentWave++;
                // The game manager receives the already incremented wave number.
                gameManager.currentWave = currentWave;
                // Setting switchingWave makes Update run SwitchWave; clearing creatingWave stops
                // Update from calling this method again. If the zero check above fails, neither
                // flag changes, so a set creatingWave makes Update try again next frame.
                switchingWave = true;
                creatingWave = false;
                // The new wave's coroutine starts at once, while the scene is still moving, so
                // some schedules can spawn before the camera arrives; godMode protects the player
                // until the switch ends.
                if (planet.gameObject.name == "Planet 1") StartCoroutine(beginWave1(currentWave));
                else if (planet.gameObject.name == "Planet 2") StartCoroutine(beginWave2(currentWave));
                else if (planet.gameObject.name == "Planet 3") StartCoroutine(beginWave2(currentWave));
                else if (planet.gameObject.name == "Planet 4") StartCoroutine(beginWave3(currentWave));
                else if (planet.gameObject.name == "Planet 5") StartCoroutine(beginWave3(currentWave));
                else if (planet.gameObject.name == "Planet 6") StartCoroutine(beginWave3(currentWave));
                else if (planet.gameObject.name == "Planet 7") StartCoroutine(beginWave4(currentWave));
                else if (planet.gameObject.name == "Planet 8") StartCoroutine(beginWave5(currentWave));
                // Started by name, so StopCoroutine with the same string can stop it; it shows the
                // banner for the already incremented currentWave.
                StartCoroutine("DisplayWaveUI");
            }
        }
        else
        {   // If level has been completed, begin switching to the EndScreen scene. No wave switch
            // starts here: its targets are left from the last one, and the ending moves the ship.
            levelComplete = true;
            // currentWave is set to 5 so a switch still under way leaves the controls disabled and
            // DisplayWaveUI shows none of the numbered wave texts.
            currentWave = 5;
            // The game manager learns of the end before the score is recorded, and Update starts
            // LevelComplete when it next checks levelComplete.
            gameManager.levelComplete = levelComplete;
            scoreManager.SetLevelScore();
            // Clearing creatingWave keeps Update from running this ending branch again.
            creatingWave = false;
        }
    }

    /// <summary>
    /// Called every frame by Update while switchingWave is set. Each call moves every object by the
    /// fraction rate × deltaTime of its remaining way, so the motion slows as it nears the target.
    /// With rate 3 at 60 fps the camera covers 5% per frame, and it needs about 113 frames, near
    /// 1.9 s, to bring 10 units under 0.03.
    /// </summary>
    public void SwitchWave()
    {
        // Once gameOver is set, nothing moves and the switch never finishes.
        if (!gameOver)
        {
            // Disable camerafollow so that camera doesn't lock up on switch.
            mainCamera.GetComponent<CameraFollow>().enabled = false;
            // Switch the level by using the newly calculated variables in CreateNewWave(). Using lerp will create a smooth effect.
            mainCamera.position = Vector3.Lerp(mainCamera.position, newCameraPosition, timeBetweenLevelSwitch * Time.deltaTime);
            thePlayer.position = Vector3.Lerp(thePlayer.position, newPlayerPosition, timeShipLevelSwitch * Time.deltaTime);
            screenEdgeColliders.position = Vector3.Lerp(screenEdgeColliders.position, newEdgeColliderPosition, timeBetweenLevelSwitch * Time.deltaTime);
            screenEdgeColliders.localScale = Vector3.Lerp(screenEdgeColliders.localScale, newEdgeColliderScale, timeBetweenLevelSwitch * Time.deltaTime);
            pooledObjects.position = Vector3.Lerp(pooledObjects.position, newPooledObjectsPosition, timeBetweenLevelSwitch * Time.deltaTime);
            powerParent.position = Vector3.Lerp(powerParent.position, newPowerParentPosition, timeBetweenLevelSwitch * Time.deltaTime);

            // Only the camera's distance ends the switch. Objects that share its rate have the
            // same fraction of their way left, while the player, at the higher default rate, has
            // less.
            if (Vector3.Distance(mainCamera.position, newCameraPosition) < 0.03f)
            {
                
                // Enable player's controls if the game isn't about to end.
                if (currentWave != 5) gameManager.GetComponent<GameManager>().controlsEnabled = true;
                // The controls stay off once currentWave is 5, because the level is ending.
                allEnemiesCleared = false;
                // Enable the camera follow again.
                mainCamera.GetComponent<CameraFollow>().enabled = true;
                // Clearing switchingWave stops Update from calling this method, and godMode is
                // lifted only here, so the player is protected for the whole switch.
                switchingWave = false;
                playerShieldSript.godMode = false;
            }
        }
    }

    /// <summary>
    /// Called every frame once LevelComplete sets endAnimation. It turns the ship toward
    /// transformEnd at rate 3 from the first frame, but moves it only after moveTimer has counted
    /// down from 2. The move is an easing Lerp at 0.2 per second, so the ship covers about 18% of
    /// its remaining distance each second and slows as it nears the marker.
    /// </summary>
    void EndAnimation()
    {
        // Animates the ship to travel forward to the end event trigger.
        Quaternion endTriggerLooking = Quaternion.LookRotation(transformEnd.position - thePlayer.position);
        thePlayer.rotation = Quaternion.Slerp(thePlayer.rotation, endTriggerLooking, 3f * Time.deltaTime);
        // moveTimer may end slightly below 0 after Timers, which this check treats the same as 0.
        if (moveTimer <= 0f)
        {
            thePlayer.transform.position = Vector3.Lerp(thePlayer.transform.position, transformEnd.position, 0.2f * Time.deltaTime);

            // Plays propulsion sound effect before end.
            if (!endBegun)
            {
                audioSource.Play();
                endBegun = true;
            }
        }
    }

    /// <summary>
    /// Started once by Update after CreateNewWave flags the end. It disables input and the pause
    /// button, starts the fade and the ship's end flight, and records the level. It waits for the
    /// end banner, about 5 s plus two frames, and then 1.2 s more. It then loads the map's loading
    /// scene or, on the boss level, pays out currency and loads the game-over loading scene,
    /// roughly 6.2 s after it began.
    /// </summary>
    IEnumerator LevelComplete()
    {
        // The pause button is also disabled so the ending cannot be paused.
        gameManager.GetComponent<GameManager>().controlsEnabled = false;
        pauseButton.interactable = false;
        // Start timer moveTimer to make sure the player passes through the end event trigger - temporary screen unavailibility.
        moveTimer = 2f;
        // Don't let the camera follower continue following after level is complete, as that will cause problems for end trigger events.
        mainCamera.GetComponent<CameraFollow>().enabled = false;
        fadeScript.BeginFade(1, 0.1f);
        endAnimation = true;
        // Saves the current level for the level map.
        int levelID = PlayerPrefs.GetInt("selectedLevel");
        // The level chosen earlier, read from the selectedLevel key, is stored as currentLevel;
        // PlayerPrefs.GetInt gives 0 for a key that was never set.
        PlayerPrefs.SetInt("currentLevel",levelID);
        // Yielding the started coroutine waits until DisplayWaveUI finishes. DisplayWaveUI begins
        // inside this call while Update has not yet cleared levelComplete, so it takes the
        // end-text branch.
        yield return StartCoroutine("DisplayWaveUI");
        // When time period is complete, change scene to either level map or the gameover screen (if playing the final level)
        yield return new WaitForSeconds(1.2f);
        if (!isBoss)
        {
            SceneManager.LoadScene("LoadingScreenMap");
        } else if(isBoss)
        {
            int score = PlayerPrefs.GetInt("GameLevel8BossScore");
            // This uses integer division and the int overload of Random.Range, whose upper bound
            // is exclusive. A score of 3000 gives 40 plus 0 to 24, so 40 to 64 currency.
            int currencyWon = score / 75 + Random.Range(0, 25);
            PlayerPrefs.SetInt("GameOverScene", 0);
            // The payout is added to the saved upgradeCurrency total, which counts as 0 if it was
            // never set.
            PlayerPrefs.SetInt("upgradeCurrency", PlayerPrefs.GetInt("upgradeCurrency") + currencyWon);
            SceneManager.LoadScene("LoadingScreenGameOver");
        }
    }

    /// <summary>
    /// Lets a test advance without clearing enemies: Update calls CreateNewWave on its next frame.
    /// </summary>
    public void DebugNextWave()
    {
        creatingWave = true;
    }

    /// <summary>
    /// Counts the entries of arrayOfEnemies whose own GameObject is active; activeSelf ignores the
    /// parents' state. The wave coroutines poll this every 5 s, so the next wave can start up to 5
    /// s after the last enemy goes. An empty list gives 0, which ends a wave at its first check.
    /// </summary>
    int enemiesLeft()
    {   // Iterates through all children in the arrayOfEnemies array. Only the current wave will return as active, while all others are deactivated.
        int numOfEnemiesCurrentlyActive = 0;
        for (int i = 0; i < arrayOfEnemies.Count; i++)
        {
            if (arrayOfEnemies[i].gameObject.activeSelf) numOfEnemiesCurrentlyActive++;
        }
        return numOfEnemiesCurrentlyActive;
    }

    /// <summary>
    /// Shows a banner by raising waveUI's alpha and later hides it. Yielding waveUI, which Unity
    /// does not treat as a wait instruction, just resumes on the next frame. Before the level ends
    /// and outside the tutorial, it picks text for currentWave 1 to 4, and any other number shows
    /// nothing. Wave 1 waits a second first, starts the background music and stays up 5 s; later
    /// waves stay up 3 s.
    /// </summary>
    IEnumerator DisplayWaveUI()
    {
        if (!levelComplete && !isTutorial)
        {
            // Only the wave 1 branch starts the background music, so a level that begins at a
            // later wave gets no music start here.
            if (currentWave == 1)
            {
                yield return new WaitForSeconds(1f);
                waveText.text = "Wave 1 start";
                waveUI.alpha = 1f;
                yield return waveUI;
                // Plays UI sound effect
                if (isBoss) gameUIScript.PlayBoss1SFX();
                else gameUIScript.PlayNewWaveSFX();
                backgroundMusic.Play();
                yield return new WaitForSeconds(5f);
                waveUI.alpha = 0f;
                yield return waveUI;
            }
            else if (currentWave == 2)
            {
                waveText.text = "Wave 2 start";
                waveUI.alpha = 1f;
                yield return waveUI;
                // Plays UI sound effect
                if (isBoss) gameUIScript.PlayBoss1SFX();
                else gameUIScript.PlayNewWaveSFX();
                yield return new WaitForSeconds(3f);
                waveUI.alpha = 0f;
                yield return waveUI;
            }
            else if (currentWave == 3)
            {
                waveText.text = "Wave 3 start";
                waveUI.alpha = 1f;
                yield return waveUI;
                // Plays UI sound effect
                if (isBoss) gameUIScript.PlayBoss1SFX();
                else gameUIScript.PlayNewWaveSFX();
                yield return new WaitForSeconds(3f);
                waveUI.alpha = 0f;
                yield return waveUI;
            }
            else if (currentWave == 4)
            {
                waveText.text = "Wave 4 start";
                waveUI.alpha = 1f;
                yield return waveUI;
                // Plays UI sound effect
                if (isBoss) gameUIScript.PlayBoss1SFX();
                else gameUIScript.PlayNewWaveSFX();
                yield return new WaitForSeconds(3f);
                waveUI.alpha = 0f;
                yield return waveUI;
            }
        }
        else if (levelComplete)
        {
            // The end text stays up 5 s, and LevelComplete waits for that before its own 1.2 s
            // delay.
            if (isBoss) waveText.text = "Boss defeated";
            else waveText.text = "Level complete!";
            waveUI.alpha = 1f;
            yield return waveUI;
            backgroundMusic.Stop();
            yield return new WaitForSeconds(5f);
            waveUI.alpha = 0f;
            yield return waveUI;
        }
    }

    /// <summary>
    /// Called every frame outside the tutorial. With beginWave1's total of 40, the five spawns of
    /// wave 1 give 5 / 40 = 0.125. beginWave5 sets neither value, so on that level the ratio comes
    /// only from SetInitialProgress and SetProgress.
    /// </summary>
    void ProgressBarFill()
    {
        progressBar.fillAmount = levelProgress / maxLevelProgress;

    }

    /// <summary>
    /// Starts the game-over banner; nothing in this class hides it afterwards.
    /// </summary>
    public void StartGameOver()
    {
        StartCoroutine(DisplayWaveUIGameOver());
    }

    IEnumerator DisplayWaveUIGameOver()
    {
        waveText.text = "Game over!";
        waveUI.alpha = 1f;
        // Setting gameOver here freezes any wave switch in SwitchWave; the music also stops.
        gameOver = true;
        gameUIScript.PlayGameOverSFX();
        backgroundMusic.Stop();
        yield return waveUI;
    }

    #region Spawning enemies
    /// <summary>
    /// Planet 1 schedule. Each call runs only the branch for waveNumber and ends by calling
    /// CreateNewWave once no listed enemy is active, which starts this coroutine again with the
    /// next number. The waves spawn 5, 5, 10 and 20 enemies, matching the 40 set in
    /// maxLevelProgress.
    /// </summary>
    IEnumerator beginWave1(float waveNumber)
    {
        maxLevelProgress = 40f;
        if (waveNumber == 1)
        {
            for (int i = 0; i < 5; i++)
            {
                yield return new WaitForSeconds(0.2f);
                GetComponent<EnableEnemy1>().Spawn();
                yield return new WaitForSeconds(0.2f);
                levelProgress++;
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 2)
        {
            for (int i = 0; i < 5; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 3)
        {
            // Five rounds of one Enemy1 and one Enemy5 make 10 spawns.
            for (int i = 0; i < 5; i++)
            {
                GetComponent<EnableEnemy1>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 4)
        {
            // Four Enemy5 spawns, followed by eight rounds of two spawns, make 4 + 16 = 20.
            for (int i = 0; i < 4; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < 8; i++)
            {
                GetComponent<EnableEnemy1>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }
    }

    /// <summary>
    /// Schedule for planets 2 and 3. Every call first clones the object held in miniBoss1 at the
    /// planet, stores the clone back in miniBoss1, adds it to the enemy list and deactivates it.
    /// While inactive, the clone does not count in enemiesLeft until wave 4 activates the latest
    /// one. The waves spawn 5, 5, 7 and 20 enemies, and the mini-boss adds 10, for a total of 47.
    /// </summary>
    IEnumerator beginWave2(float waveNumber)
    {
        // Generate boss
        yield return new WaitForSeconds(0.1f);
        miniBoss1 = Instantiate(miniBoss1, planet.transform.position, planet.transform.rotation);
        arrayOfEnemies.Add(miniBoss1.transform);
        miniBoss1.SetActive(false);
        maxLevelProgress = 47f;
        if (waveNumber == 1)
        {
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(1f);
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy1>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 2)
        {
            for (int i = 0; i < 3; i++)
            {
                GetComponent<EnableEnemy3>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            GetComponent<EnableEnemy4>().Spawn();
            levelProgress++;
            yield return new WaitForSeconds(0.2f);
            GetComponent<EnableEnemy1>().Spawn();
            levelProgress++;


            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 3)
        {
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy3>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            GetComponent<EnableEnemy1>().Spawn();
            levelProgress++;

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 4)
        {
            // Seven rounds of Enemy3 and Enemy5 make 14 spawns. Enemy1 joins for i = 3 to 6,
            // adding 4, and Enemy4 for i = 5 and 6, adding 2, so 20 in all.
            for (int i = 0; i < 7; i++)
            {
                GetComponent<EnableEnemy3>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);

                if (i > 2)
                {
                    GetComponent<EnableEnemy1>().Spawn();
                    levelProgress++;
                }
                yield return new WaitForSeconds(0.2f);

                if (i > 4)
                {
                    GetComponent<EnableEnemy4>().Spawn();
                    levelProgress++;
                }
            }
            // After a 15 s pause the mini-boss appears and counts 10 toward progress. It is in the
            // list, so the wave cannot end until it is inactive again.
            yield return new WaitForSeconds(15f);

            miniBoss1.SetActive(true);
            levelProgress += 10;

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }
    }

    /// <summary>
    /// Schedule for planets 4 to 6. The waves spawn 5, 6, 8 and 25 enemies, for a total of 44. Wave
    /// 4 has two rounds of 15 and 10, and the second round starts only after the first is cleared.
    /// </summary>
    IEnumerator beginWave3(float waveNumber)
    {
        maxLevelProgress = 44f;
        if (waveNumber == 1)
        {
            yield return new WaitForSeconds(0.2f);

            for (int i = 0; i < 3; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy2>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 2)
        {
            for (int i = 0; i < 3; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy1>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            GetComponent<EnableEnemy2>().Spawn();
            levelProgress++;

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 3)
        {
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy3>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy2>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 4)
        {
            for (int i = 0; i < 5; i++)
            {
                GetComponent<EnableEnemy1>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 4; i++)
            {
                GetComponent<EnableEnemy3>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 3; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.2f);
            GetComponent<EnableEnemy2>().Spawn();
            levelProgress++;

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }

            // The second round of wave 4 starts only after the first round's enemies are all
            // inactive.
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy1>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy3>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy2>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(0.2f);
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }
    }

    /// <summary>
    /// Planet 7 follows beginWave3's layout but with 1 s gaps between spawns. The waves spawn 5, 9,
    /// 12 and 25 enemies, for a total of 51.
    /// </summary>
    IEnumerator beginWave4(float waveNumber)
    {
        maxLevelProgress = 51f;
        if (waveNumber == 1)
        {
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(1f);
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy2>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 2)
        {
            for (int i = 0; i < 3; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 5; i++)
            {
                GetComponent<EnableEnemy1>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            GetComponent<EnableEnemy2>().Spawn();
            levelProgress++;
            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 3)
        {
            // Three rounds of four enemy types make 12 spawns.
            for (int i = 0; i < 3; i++)
            {
                GetComponent<EnableEnemy3>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
                GetComponent<EnableEnemy2>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 4)
        {
            for (int i = 0; i < 5; i++)
            {
                GetComponent<EnableEnemy1>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 4; i++)
            {
                GetComponent<EnableEnemy3>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 3; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            yield return new WaitForSeconds(1f);
            GetComponent<EnableEnemy2>().Spawn();
            levelProgress++;
            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }

            // The second round of wave 4 waits for the first to be cleared.
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy1>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy3>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            for (int i = 0; i < 2; i++)
            {
                GetComponent<EnableEnemy2>().Spawn();
                levelProgress++;
                yield return new WaitForSeconds(1f);
            }
            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }
    }

    /// <summary>
    /// Planet 8 (boss) schedule; none of its spawns add to levelProgress. Every call first sets the
    /// boss's battleMode to false and waits 1 s. Waves 1 and 3 spawn 10 and 13 escorts and end with
    /// CreateNewWave. Wave 2 turns battleMode on and checks every 5 s until the Boss component
    /// turns it off, without calling CreateNewWave. Wave 4 turns battleMode on and spawns
    /// endlessly.
    /// </summary>
    IEnumerator beginWave5(float waveNumber)
    {
        // Checks if spawning wave is over in mode1, before freeing boss from attack pattern 1(which was mode 100%)
        boss.GetComponent<Boss>().battleMode = false;
        yield return new WaitForSeconds(1f);

        // Wave 1 is a boss wave.
        if (waveNumber == 1)
        {
            for (int i = 0; i < 5; i++)
            {
                yield return new WaitForSeconds(0.2f);
                GetComponent<EnableEnemy1>().Spawn();
                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < 5; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                yield return new WaitForSeconds(0.2f);
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }
        if (waveNumber == 2)
        {
            boss.GetComponent<Boss>().battleMode = true;

            while (boss.GetComponent<Boss>().battleMode)
            {
                yield return new WaitForSeconds(5f);
            }
        }
        if (waveNumber == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                GetComponent<EnableEnemy2>().Spawn();
                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < 5; i++)
            {
                GetComponent<EnableEnemy4>().Spawn();
                yield return new WaitForSeconds(0.2f);
            }

            for (int i = 0; i < 5; i++)
            {
                GetComponent<EnableEnemy5>().Spawn();
                yield return new WaitForSeconds(0.2f);
            }

            while (enemiesLeft() > 0)
            {
                yield return new WaitForSeconds(5f);
            }
            CreateNewWave();
        }

        if (waveNumber == 4)
        {
            boss.GetComponent<Boss>().battleMode = true;

            // Keep spawning enemies during the boss fight
            while (true)
            {
                // This loop never exits by itself; it runs until Unity stops the coroutine, for
                // example when the object goes with its scene.
                GetComponent<EnableEnemy1>().Spawn();
                yield return new WaitForSeconds(15f);
            }
        }
    }
    #endregion
        
    /// <summary>
    /// Counts moveTimer down by the frame time while it is positive. LevelComplete sets it to 2, so
    /// the ship turns for two seconds before EndAnimation begins moving it.
    /// </summary>
    void Timers()
    { // Main timer that is used for a lot of different time based events.
        if (moveTimer > 0) moveTimer -= Time.deltaTime;
    }
    
    /// <summary>
    /// Sets both values to the same number, so the bar reads full (levelProg / levelProg = 1) until
    /// SetProgress lowers levelProgress; for example, 150 of 200 gives 0.75. A later call to any of
    /// beginWave1 to beginWave4 overwrites maxLevelProgress with that schedule's total.
    /// </summary>
    public void SetInitialProgress(float levelProg)
    {
        levelProgress = levelProg;
        maxLevelProgress = levelProg;
    }
    
    /// <summary>
    /// This replaces the counter, and spawns in the wave coroutines keep adding to whatever value
    /// it then holds.
    /// </summary>
    public void SetProgress(float levelProg)
    {
        levelProgress = levelProg;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame runs the timer, wave creation, wave switching, level end, end flight and
        // progress bar in that order. A CreateNewWave call made here sets switchingWave, so
        // SwitchWave already runs in the same frame.
        Timers();
        if (creatingWave)
        { // Calls method to construct new grid
            CreateNewWave();
        }
        if (switchingWave)
        {
            SwitchWave();
        }
        if (levelComplete)
        { // Calls method that occurs when the level is to be completed and begins the ending event.
            // levelComplete is cleared only after StartCoroutine returns. By then LevelComplete's
            // DisplayWaveUI has already read it as true, and clearing it stops the coroutine from
            // starting again next frame.
            StartCoroutine("LevelComplete");
            levelComplete = false;
        }
        if (endAnimation) EndAnimation();
        if(!isTutorial) ProgressBarFill();
    }
}
