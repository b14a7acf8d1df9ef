using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script relates to the first planet and its functionality.
/// All other planets uses this script as a base, and most functionality is consectutive throughout maps.
/// </summary>
public class Level1Planet : MonoBehaviour
{
    //Protected local variabler relevant to derived classes:
    /// <summary>
    /// The player ship transform component.
    /// </summary>
    protected Transform playerShip;
    /// <summary>
    /// The player planet transform component.
    /// </summary>
    protected Transform playerPlanet;
    /// <summary>
    /// The main camera transform component.
    /// </summary>
    protected Transform mainCamera;
    /// <summary>
    /// The camera planet transform component.
    /// </summary>
    protected Transform cameraPlanet;
    /// <summary>
    /// The camera overview transform component.
    /// </summary>
    protected Transform cameraOverview;
    /// <summary>
    /// The player position float value.
    /// </summary>
    protected Vector3 playerPosition;
    /// <summary>
    /// The player rotation float value.
    /// </summary>
    protected Quaternion playerRotation;
    /// <summary>
    /// The game manager script.
    /// </summary>
    protected GameManagerMap gameManager;
    /// <summary>
    /// The level select script.
    /// </summary>
    protected LevelSelect levelSelectScript;
    /// <summary>
    /// The reset variables script.
    /// </summary>
    protected ResetVariables resetVariablesScript;
    /// <summary>
    /// Boolean variable serializeable in the editor showing if the level is changing or not.
    /// </summary>
    [SerializeField] protected bool isChangingLevel = false;
    /// <summary>
    /// The level change timer float value.
    /// </summary>
    protected float levelChangeTimer;
    /// <summary>
    /// The selected level int value.
    /// </summary>
    protected int selectedLevel;
    /// <summary>
    /// The current level int value.
    /// </summary>
    protected int currentLevel;
    /// <summary>
    /// The map screen buttons script.
    /// </summary>
    protected MapScreenButtons mapScreenButtonsScript;
    /// <summary>
    /// The level back button component.
    /// </summary>
    protected Button levelBackButton;
    /// <summary>
    /// The level play button component.
    /// </summary>
    protected Button levelPlayButton;

    //Public local variabler relevant to all classes:
    /// <summary>
    /// The planet name text component.
    /// </summary>
    public Text planetName;
    /// <summary>
    /// The planet type text component.
    /// </summary>
    public Text planetType;
    /// <summary>
    /// The planet difficulty text component.
    /// </summary>
    public Text planetDifficulty;
    /// <summary>
    /// The planet description text component.
    /// </summary>
    public Text planetDescription;
    /// <summary>
    /// The script description.
    /// </summary>
    [TextArea(6, 10)]
    protected string scriptDescription = "Each planet on the map screen has a script attached to it." +
                                                          "This is so that the player can tap on it and move to the level." +
                                                          "Positions are then fetched from this script, and both the player and the camera is lerped." +
                                                          "\n\nAll other planet scripts are derrived from this and takes " +
                                                          "advantage of the same functionality." +
                                                          "Each planet script also contains text/information about the level" +
                                                          " (being overridden in derrived planet scripts)." +
                                                          "\n\nAuthors:" +
                                                          "\nAlex Morgan, K0000000 - Lead programmer";

    /// <summary>
    /// Used as the Lerp factor per frame (speed × deltaTime), not a duration in seconds; higher
    /// values move the ship faster.
    /// </summary>
    [Header("Cinematic settings")]
    [Range(0.1f, 20.0f)] public float timeBetweenLevelSwitch = 3f;
    /// <summary>
    /// Same Lerp factor rule for the camera. At 8 and about 60 fps, t ≈ 8 × 0.0167 ≈ 0.13, so each
    /// frame covers about 13% of the remaining distance.
    /// </summary>
    [Range(0.1f, 20.0f)] public float cameraZoomTime = 8f;
    /// <summary>
    /// Boolean variable showing if the camera is zooming or not.
    /// </summary>
    protected bool isZooming = false;
    /// <summary>
    /// Boolean variable showing if the level has been beaten or not.
    /// </summary>
    protected bool isLevelBeaten = false;
    /// <summary>
    /// Boolean serializeable variable showing if the level should change or not.
    /// </summary>
    [SerializeField] public bool changeLevel = false;
    /// <summary>
    /// Boolean serializeable variable showing if the camera should zoom or not.
    /// </summary>
    [SerializeField] public bool cameraZoom = false;
    /// <summary>
    /// Boolean variable showing if the camera is zoomed in or not.
    /// </summary>
    protected bool cameraZoomedIn = false;
    /// <summary>
    /// Boolean serializeable variable showing if the player has reached the planet or not.
    /// </summary>
    [SerializeField] public bool playerReachedPlanet = false;
    /// <summary>
    /// Boolean variable showing if the camera has reached the intended overview point or not.
    /// </summary>
    protected bool cameraReachedPoint = false;
    /// <summary>
    /// Boolean variable showing if the fade is in progress.
    /// </summary>
    protected bool fadeStarted = false;

    /// <summary>
    /// Sets private or protected reference variables early in the creation of the script.
    /// </summary>
    private void Awake()
    {
        //Fetch the back and play buttons:
        levelBackButton = GameObject.Find("ButtonBackZoom").GetComponent<Button>();
        // Found in Awake rather than Start so GoBackButton can use the buttons even if it is
        // called before this object's Start has run.
        levelPlayButton = GameObject.Find("ButtonPlayLevel").GetComponent<Button>();
    }

    /// <summary>
    /// Method containing all base variable references.
    /// Is always run first.
    /// </summary>
    protected virtual void Start()
    {
        // GameObject.Find matches by exact name and only finds active objects; a renamed or
        // inactive object makes GetComponent throw here.
        mapScreenButtonsScript = GameObject.Find("MenuCanvas").GetComponent<MapScreenButtons>();
        // The same GameManager object must carry both GameManagerMap and LevelSelect.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManagerMap>();
        levelSelectScript = GameObject.Find("GameManager").GetComponent<LevelSelect>();
        // Read once at start; later changes to gameManager.currentLevel are not seen by the zoom
        // check in Update.
        currentLevel = gameManager.currentLevel;
        resetVariablesScript = GameObject.Find("Levels").GetComponent<ResetVariables>();
        playerShip = GameObject.Find("PlayerShip").GetComponent<Transform>();
        mainCamera = GameObject.Find("Main Camera").GetComponent<Transform>();
        cameraOverview = GameObject.Find("CameraOverview").GetComponent<Transform>();
        // Called last so derived classes can rely on every shared reference above already being
        // set.
        CustomTransforms();
    }

    /// <summary>
    /// Virtual method allowing references to be set per script.
    /// </summary>
    protected virtual void CustomTransforms()
    {
        // Each planet script must set both playerPlanet and cameraPlanet, or the lerps in Update
        // will throw.
        playerPlanet = GameObject.Find("PlayerPlanet1").GetComponent<Transform>();
        cameraPlanet = GameObject.Find("CameraPlanet1").GetComponent<Transform>();
    }

    /// <summary>
    /// Sets up all functionality for zooming the camera in and out.
    /// </summary>
    protected virtual void CameraZoomIn()
    {
        //If the camera hasn't zoomed in yet
        if (!cameraZoomedIn)
        {
            //Lerp between the current camera position and the new camera position
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, cameraPlanet.position, cameraZoomTime * Time.deltaTime);

            //Fade in the level UI once the camera is close to the planet
            if (Vector3.Distance(mainCamera.transform.position, cameraPlanet.transform.position) < 1 &&
                !fadeStarted)
            {
                // Triggered once per zoom by fadeStarted, at under 1 unit, so the UI fades while
                // the camera is still closing in.
                mapScreenButtonsScript.FadeInLevelUIClicked();
                fadeStarted = true;
            }

            //Disables the colliders of all planets, except the one on this game object
            foreach (GameObject planet in GameManagerMap.listOfPlanets)
            {
                // Every planet collider is switched off each zooming frame, so taps on other
                // planets cannot start a new move while zoomed.
                planet.GetComponent<Collider>().enabled = false;
            }
            // This planet keeps its collider so that tapping it again still reaches OnMouseDown.
            GetComponent<Collider>().enabled = true;

            //Once the distance is almost 0
            if (Vector3.Distance(mainCamera.transform.position, cameraPlanet.transform.position) < 0.03f)
            {
                //Makes the UI interactable
                levelBackButton.interactable = true;
                // The buttons only become usable once the camera is within 0.03 units. Lerp only
                // approaches the target and never lands on it exactly, so a small threshold is
                // needed.
                levelPlayButton.interactable = true;

                //Resets all variables
                GameManagerMap.listOfPlanets[7].GetComponent<Collider>().enabled = false;
                // From here the next zoom call takes the zoom-out branch.
                cameraZoomedIn = true;
                isZooming = false;
                cameraZoom = false;
                // Cleared so the zoom-out can fire its own fade exactly once.
                fadeStarted = false;
                // Shared flag: while it is true, Update stops LerpToNextLevel and OnMouseDown
                // skips SetSelectedLevel on every planet.
                gameManager.cameraZoomedIn = true;
            }
            else
            {
                //Else - Sets the is zooming boolean to true
                if (!isZooming) isZooming = true;
            }
        }

        //If the camera has zoomed in
        else if (cameraZoomedIn)
        {
            //Lerp between the current camera position and the new camera position
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, cameraOverview.position, cameraZoomTime * Time.deltaTime);

            //When the camera gets close to the menu screen location, fade in the menu
            if (Vector3.Distance(mainCamera.transform.position, cameraOverview.transform.position) < 5f &&
                !fadeStarted)
            {
                // The menu fade starts at 5 units, well before arrival, because the overview point
                // is much farther out than a planet close-up.
                mapScreenButtonsScript.FadeInMenuClicked();
                fadeStarted = true;
            }

            //Re-enables all other planets, as the level UI is no longer visible
            foreach (GameObject planet in GameManagerMap.listOfPlanets)
            {
                // Runs every zoom-out frame; entry 7 is handled again on arrival.
                planet.GetComponent<Collider>().enabled = true;
            }

            //When the camera reached the overview location 
            if (Vector3.Distance(mainCamera.transform.position, cameraOverview.transform.position) < 0.03f)
            {
                // Called before the local flags are cleared, while the state still shows a
                // zoomed-in camera.
                resetVariablesScript.ResetVariablesOnReach();
                GameManagerMap.listOfPlanets[7].GetComponent<Collider>().enabled = true;
                cameraZoomedIn = false;
                isZooming = false;
                // Cleared so the next tap on this planet flies the ship again instead of zooming
                // straight in.
                playerReachedPlanet = false;
                cameraZoom = false;
                fadeStarted = false;
                gameManager.cameraZoomedIn = false;
            }
            else
            {
                // isZooming blocks new taps in OnMouseDown until this branch finishes.
                if (!isZooming) isZooming = true;
            }
        }
    }
	
    /// <summary>
    /// Lerps the player ship to the next level position.
    /// </summary>
    protected virtual void LerpToNextLevel()
    {
        //Lerp between the current level position and the new level position
        playerShip.transform.position = Vector3.Lerp(playerShip.transform.position, playerPlanet.position, timeBetweenLevelSwitch * Time.deltaTime);

        //Tell other scripts in the game that a level change is in progress
        gameManager.isChangingLevel = true;

        //When the player gets close to the current destination
        if (Vector3.Distance(playerShip.transform.position, playerPlanet.transform.position) < 0.03f)
        {
            //Get ready to zoom the camera in on the planet
            cameraZoom = true;

            //Get player positions / rotations and store them locally
            playerPosition = playerShip.position;
            // Stored so RotateAroundThePlanet can snap the ship back to this pose when a zoom
            // starts.
            playerRotation = playerShip.rotation;

            //Reset local variables, called a bit early
            gameManager.isChangingLevel = false;
            // Together with changeLevel = false, this makes the next tap on this planet zoom in
            // rather than fly.
            playerReachedPlanet = true;
            changeLevel = false;
            // Copied so the Update check can compare it with currentLevel.
            selectedLevel = gameManager.selectedLevel;
        }
    }

    /// <summary>
    /// Localles stores the new selected level in the game manager.
    /// Also tells the level select script that a change has occured.
    /// Lastly, it changes the planet text.
    /// </summary>
    /// <returns>It waits one frame for the game manager to set variables.</returns>
    protected virtual IEnumerator SetSelectedLevel()
    {
        // Each subclass writes its own level number here; the overrides differ only in this number
        // and the text.
        gameManager.selectedLevel = 1;
        // Yielding a plain object makes Unity resume the coroutine on the next frame.
        yield return gameManager;
        // Set after that one-frame wait, so LevelSelect sees the new selectedLevel already stored.
        levelSelectScript.variableChanged = true;
        // The text is filled before the level UI fades in, which happens only after the camera has
        // moved.
        ChangePlanetText();
    }

    /// <summary>
    /// When the player clicks on the current gameobject plenty of things happen.
    /// Essentially, it's the functionality for each planet.
    /// </summary>
    protected virtual void OnMouseDown()
    {
        // Disabled planet scripts ignore taps, but their colliders still receive OnMouseDown.
        if (!this.enabled) return;

        //Play a sound
        mapScreenButtonsScript.PlaySelectSFX();

        //Set the selected level
        if (!gameManager.cameraZoomedIn) StartCoroutine("SetSelectedLevel");

        //If any bool isn't true
        if (!changeLevel && !cameraZoom &&
            !isZooming)
        {
            //Change the level or zoom if the level has been reached
            if (!playerReachedPlanet)
            {
                // The first tap flies the ship; only a tap after arrival zooms in.
                changeLevel = true;
                // Duration of 10 is passed to VibrationManager as it stands; the call happens only
                // when vibration is enabled in the game manager.
                if (gameManager.vibrationEnabled) VibrationManager.Vibrate(10);
            }
            else if (playerReachedPlanet)
            {
                // This tap also starts the zoom-out when already zoomed, because CameraZoomIn
                // picks its direction from cameraZoomedIn.
                cameraZoom = true;
                if (gameManager.vibrationEnabled) VibrationManager.Vibrate(10);
            }

            //Call to change local variables if the player changes levels during this lerp / zooming 
            resetVariablesScript.ChangePlanetWhileLerping();
        }
    }

    /// <summary>
    /// Rotates the player ship in a circle around the current planet / star.
    /// </summary>
    private void RotateAroundThePlanet()
    {
        //If the camera is zoomed in
        if (cameraZoomedIn)
        {
            //Rotate around the planet + set a specific angle
            playerShip.RotateAround(this.transform.position, new Vector3(0.5f, -1, 0), 0.2f);
        }

        //If the camera is zooming in on the player ship
        else if (cameraZoom)
        {
            //Stop rotating the player ship and set the rotation and position to what the programmer wants
            playerShip.rotation = playerRotation;
            // Holds the ship at the stored pose every frame while cameraZoom is set, cancelling
            // any drift from orbiting.
            playerShip.position = playerPosition;
        }
    }

    /// <summary>
    /// Changes the text located on the level UI when a planet is clicked.
    /// Only for the first level.
    /// </summary>
    protected virtual void ChangePlanetText()
    {
        // Shown for level 1 only; subclasses override this.
        planetName.text = "Zenon";
        planetType.text = "Ocean planet";
        planetDifficulty.text = "Easy";
        // Difficulty colours: green for Easy, red for Hard; level 7 mixes a custom orange for
        // Medium.
        planetDifficulty.color = Color.green;
        planetDescription.text = "Zenon is the first line of defense in the Protonite Galaxy. \n\n" +
                                  "Readings show the planet is currently under siege.\n\n" +
                                  "Freeing them is your first step in defeating The Protiak Empire.";
    }

    /// <summary>
    /// Tells the on click event to trigger, and disables the interactability of the button.
    /// </summary>
    public virtual void GoBackButton()
    {
        //Simulates a mouse click
        OnMouseDown();

        //Disables the back and play button
        levelBackButton.interactable = false;
        // Disabled straight after the tap so a second press cannot start another zoom before the
        // first finishes.
        levelPlayButton.interactable = false;
    }

    /// <summary>
    /// Awakens methods in case of bool changes.
    /// </summary>
	protected virtual void Update ()
    {
        // The ship never flies while the shared camera state is zoomed in.
        if (changeLevel && !gameManager.cameraZoomedIn) LerpToNextLevel();
        // No zoom runs when the selected level equals the level read at Start.
        if (cameraZoom && currentLevel != selectedLevel) CameraZoomIn();
        // Mirrors the shared flag into the serialized field so it shows in the inspector.
        isChangingLevel = gameManager.isChangingLevel;
    }
}
