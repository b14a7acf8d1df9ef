/*
 * Drives the level-select map. It places the player ship on the marker for the tier unlocked in
 * GameManagerMap and turns planet components in GameManagerMap.listOfPlanets on or off to match
 * the selected and unlocked levels. It also animates the UI path bars between markers. Start
 * caches scene objects by name, empties all eleven bars, reads the two saved path choices and
 * starts two coroutines: LoadAndSetPosition places the ship and raises variableChanged, and
 * PathBarDraw raises path-set flags one second apart. Update mirrors the manager's state every
 * frame, runs LevelSelected once per raised variableChanged while no level change is under way,
 * and advances the fills for the raised flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    /// <summary>
    /// Update copies this object's currentLevel, selectedLevel and isChangingLevel into this
    /// component every frame.
    /// </summary>
    GameManagerMap gameManagerMap;
    /// <summary>
    /// Scene markers found by name in Start; SetStartingPosition moves playerShip onto one of the
    /// others according to currentLevel.
    /// </summary>
    Transform playerShip, playerPlanet1, playerPlanet2, playerPlanet3, playerPlanet4, playerPlanet5, playerPlanet6, playerAsteroidField, playerBossLevel, playerStart;
    Collider asteroidCollider;
    /// <summary>
    /// Set 0 drives bar0, set 1 bars 1 and 2, set 2 bars 3 and 4, set 3 bars 5 and 6, set 4 bar7,
    /// set 5 bar8, set 6 bar9 and set 7 bar10.
    /// </summary>
    Image pathbar0, pathbar1, pathbar2, pathbar3, pathbar4, pathbar5, pathbar6, pathbar7, pathbar8, pathbar9, pathbar10;
    /// <summary>
    /// While true, Update drains pathbar0 toward empty. LevelSelected raises it, and Update clears
    /// it when the bar reaches 0.
    /// </summary>
    bool discardPath0;
    /// <summary>
    /// Update overwrites both public level fields from gameManagerMap, so values typed in the
    /// Inspector are replaced on the first frame.
    /// </summary>
    [Header("Level tier unlocked")]
    public int currentLevel = 0;
    [Header("Level currently selected on map")]
    public int selectedLevel = 0;
    bool madeChanges = false;
    /// <summary>
    /// Raised by SetStartingPosition, and writable by other scripts, to ask Update to run
    /// LevelSelected once; Update clears it after the call.
    /// </summary>
    [HideInInspector]
    public bool variableChanged = false;
    /// <summary>
    /// Mirror of gameManagerMap.isChangingLevel. While it is true, a pending variableChanged waits
    /// and is not consumed.
    /// </summary>
    bool isChangingLevel = false;
    [Header("Settings")]
    [ReadOnly]
    public bool newGame = true;

    /// <summary>
    /// Branch choices restored from PlayerPrefs in Start and rewritten by SetStartingPosition for
    /// tiers 2 to 6. selectedPath1 takes 1 or 2, and selectedPath2 takes 1, 2 or 3.
    /// </summary>
    [Header("Paths")]
    [ReadOnly]
    public int selectedPath1 = 0;
    [ReadOnly]
    public int selectedPath2 = 0;
    /// <summary>
    /// Fill requests per path set: PathBarDraw raises them, and UnlockedPathBars fills the matching
    /// bars each frame and clears a flag once all its bars are full.
    /// </summary>
    bool pathSet0Unlocked = false;
    bool pathSet1Unlocked = false;
    bool pathSet2Unlocked = false;
    bool pathSet3Unlocked = false;
    bool pathSet4Unlocked = false;
    bool pathSet5Unlocked = false;
    bool pathSet6Unlocked = false;
    bool pathSet7Unlocked = false;

    // Start is called before the first frame update
    void Start()
    {
        // Each lookup uses GameObject.Find with an exact name, so a renamed or inactive object
        // returns null and the GetComponent call throws.
        gameManagerMap = GameObject.Find("GameManager").GetComponent<GameManagerMap>();

        pathbar0 = GameObject.Find("path_bar0").GetComponent<Image>();
        pathbar1 = GameObject.Find("path_bar1").GetComponent<Image>();
        pathbar2 = GameObject.Find("path_bar2").GetComponent<Image>();
        pathbar3 = GameObject.Find("path_bar3").GetComponent<Image>();
        pathbar4 = GameObject.Find("path_bar4").GetComponent<Image>();
        pathbar5 = GameObject.Find("path_bar5").GetComponent<Image>();
        pathbar6 = GameObject.Find("path_bar6").GetComponent<Image>();
        pathbar7 = GameObject.Find("path_bar7").GetComponent<Image>();
        pathbar8 = GameObject.Find("path_bar8").GetComponent<Image>();
        pathbar9 = GameObject.Find("path_bar9").GetComponent<Image>();
        pathbar10 = GameObject.Find("path_bar10").GetComponent<Image>();

        // Bars start empty every time the map loads, so paths that are already unlocked are
        // redrawn by the animation instead of shown full.
        pathbar0.fillAmount = 0;
        pathbar1.fillAmount = 0;
        pathbar2.fillAmount = 0;
        pathbar3.fillAmount = 0;
        pathbar4.fillAmount = 0;
        pathbar5.fillAmount = 0;
        pathbar6.fillAmount = 0;
        pathbar7.fillAmount = 0;
        pathbar8.fillAmount = 0;
        pathbar9.fillAmount = 0;
        pathbar10.fillAmount = 0;

        // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh save no branch is chosen
        // until SetStartingPosition stores one.
        selectedPath1 = PlayerPrefs.GetInt("selectedPath1");
        selectedPath2 = PlayerPrefs.GetInt("selectedPath2");

        playerShip = GameObject.Find("PlayerShip").GetComponent<Transform>();
        playerPlanet1 = GameObject.Find("PlayerPlanet1").GetComponent<Transform>();
        playerPlanet2 = GameObject.Find("PlayerPlanet2").GetComponent<Transform>();
        playerPlanet3 = GameObject.Find("PlayerPlanet3").GetComponent<Transform>();
        playerPlanet4 = GameObject.Find("PlayerPlanet4").GetComponent<Transform>();
        playerPlanet5 = GameObject.Find("PlayerPlanet5").GetComponent<Transform>();
        playerPlanet6 = GameObject.Find("PlayerPlanet6").GetComponent<Transform>();
        playerAsteroidField = GameObject.Find("PlayerAsteroidField").GetComponent<Transform>();
        playerBossLevel = GameObject.Find("PlayerBossLevel").GetComponent<Transform>();
        playerStart = GameObject.Find("PlayerStart").GetComponent<Transform>();

        // Both coroutines are started by method name. PathBarDraw waits a full second, so by then
        // LoadAndSetPosition and Update have filled in currentLevel and any path choice.
        StartCoroutine("LoadAndSetPosition");
        StartCoroutine("PathBarDraw");
    }
    /// <summary>
    /// Unity treats a yielded int as a request to resume on the next frame, so each assignment
    /// below costs one frame before the ship is placed.
    /// </summary>
    IEnumerator LoadAndSetPosition()
    {
        yield return currentLevel = gameManagerMap.currentLevel;
        yield return selectedLevel = gameManagerMap.selectedLevel;
        // This runs after that frame's Update, so the next Update refreshes selectedLevel from the
        // manager before it sees variableChanged.
        SetStartingPosition();
    }
    /// <summary>
    /// Moves the ship to the marker for the unlocked tier and points the manager's selectedLevel at
    /// that same tier. Tiers 2 to 6 also save a branch: tier 5, for example, stores selectedPath2 =
    /// 2 in PlayerPrefs and in the field. A tier outside 0 to 8 moves nothing but still raises
    /// variableChanged.
    /// </summary>
    public void SetStartingPosition()
    {
        if (currentLevel == 0)
        {
            playerShip.position = playerStart.position;
            gameManagerMap.selectedLevel = 0;
        }
        else if (currentLevel == 1)
        {
            playerShip.position = playerPlanet1.position;
            gameManagerMap.selectedLevel = 1;
        }
        else if (currentLevel == 2)
        {
            playerShip.position = playerPlanet2.position;
            gameManagerMap.selectedLevel = 2;
            // Tiers 2 and 3 record selectedPath1, and tiers 4 to 6 record selectedPath2;
            // PathBarDraw and LevelSelected later branch on these values.
            PlayerPrefs.SetInt("selectedPath1", 1);
            selectedPath1 = 1;
        }
        else if (currentLevel == 3)
        {
            playerShip.position = playerPlanet3.position;
            gameManagerMap.selectedLevel = 3;
            PlayerPrefs.SetInt("selectedPath1", 2);
            selectedPath1 = 2;
        }
        else if (currentLevel == 4)
        {
            playerShip.position = playerPlanet4.position;
            gameManagerMap.selectedLevel = 4;
            PlayerPrefs.SetInt("selectedPath2", 1);
            selectedPath2 = 1;
        }
        else if (currentLevel == 5)
        {
            playerShip.position = playerPlanet5.position;
            gameManagerMap.selectedLevel = 5;
            PlayerPrefs.SetInt("selectedPath2", 2);
            selectedPath2 = 2;
        }
        else if (currentLevel == 6)
        {
            playerShip.position = playerPlanet6.position;
            gameManagerMap.selectedLevel = 6;
            PlayerPrefs.SetInt("selectedPath2", 3);
            selectedPath2 = 3;
        }
        else if (currentLevel == 7)
        {
            // Tiers 7 and 8 leave both saved path choices unchanged.
            playerShip.position = playerAsteroidField.position;
            gameManagerMap.selectedLevel = 7;
        }
        else if (currentLevel == 8)
        {
            playerShip.position = playerBossLevel.position;
            gameManagerMap.selectedLevel = 8;

        }
        // Raised in every case, including tier 0, so LevelSelected runs once the manager reports
        // no level change in progress.
        variableChanged = true;
    }
    /// <summary>
    /// Index i of GameManagerMap.listOfPlanets holds the component for level i + 1, with the
    /// asteroid field at 6 and the boss at 7. The case depends on how selectedLevel compares with
    /// currentLevel: equal, or selected above what is unlocked. Pairs not listed, such as
    /// selectedLevel 0 with currentLevel 1 or both at 8, change nothing.
    /// </summary>
    void LevelSelected()
    {
        if (selectedLevel == 1 && currentLevel == 1)
        {
            // Tier 1 reached and selected turns on the Level2Planet and Level3Planet components at
            // indices 1 and 2.
            GameManagerMap.listOfPlanets[2].gameObject.GetComponent<Level3Planet>().enabled = true;
            GameManagerMap.listOfPlanets[1].gameObject.GetComponent<Level2Planet>().enabled = true;
            return;
        }
        else if (selectedLevel == 1 && currentLevel < 1)
        {
            // Selecting tier 1 before it is unlocked turns those two off again. It also cancels
            // any pending fill of bar 0 and starts draining that bar in Update.
            GameManagerMap.listOfPlanets[2].gameObject.GetComponent<Level3Planet>().enabled = false;
            GameManagerMap.listOfPlanets[1].gameObject.GetComponent<Level2Planet>().enabled = false;
            pathSet0Unlocked = false;
            discardPath0 = true;
            return;
        }
        else if (selectedLevel == 0 && currentLevel < 1)
        {
            // At tier 0, only the component at index 0 is enabled.
            GameManagerMap.listOfPlanets[0].gameObject.GetComponent<Level1Planet>().enabled = true;
            return;
        }
        else if (selectedLevel == 2 && currentLevel == 2)
        {
            // On tier 2, indices 0 and 2 turn off and 3 and 4 turn on. Tier 3 below follows the
            // same pattern, with 0 and 1 off and 4 and 5 on.
            GameManagerMap.listOfPlanets[2].gameObject.GetComponent<Level3Planet>().enabled = false;
            GameManagerMap.listOfPlanets[0].gameObject.GetComponent<Level1Planet>().enabled = false;
            GameManagerMap.listOfPlanets[3].gameObject.GetComponent<Level4Planet>().enabled = true;
            GameManagerMap.listOfPlanets[4].gameObject.GetComponent<Level5Planet>().enabled = true;
        }
        else if (selectedLevel == 2 && currentLevel < 2)
        {
            // Each "selected above unlocked" case re-enables what the matching "equal" case
            // switched off, here indices 0 and 2.
            GameManagerMap.listOfPlanets[2].gameObject.GetComponent<Level3Planet>().enabled = true;
            GameManagerMap.listOfPlanets[0].gameObject.GetComponent<Level1Planet>().enabled = true;
        }
        else if (selectedLevel == 3 && currentLevel == 3)
        {
            GameManagerMap.listOfPlanets[1].gameObject.GetComponent<Level2Planet>().enabled = false;
            GameManagerMap.listOfPlanets[0].gameObject.GetComponent<Level1Planet>().enabled = false;
            GameManagerMap.listOfPlanets[4].gameObject.GetComponent<Level5Planet>().enabled = true;
            GameManagerMap.listOfPlanets[5].gameObject.GetComponent<Level6Planet>().enabled = true;
        }
        else if (selectedLevel == 3 && currentLevel < 3)
        {
            GameManagerMap.listOfPlanets[1].gameObject.GetComponent<Level2Planet>().enabled = true;
            GameManagerMap.listOfPlanets[0].gameObject.GetComponent<Level1Planet>().enabled = true;
        }
        else if (selectedLevel == 4 && currentLevel == 4)
        {
            GameManagerMap.listOfPlanets[4].gameObject.GetComponent<Level5Planet>().enabled = false;
            GameManagerMap.listOfPlanets[1].gameObject.GetComponent<Level2Planet>().enabled = false;
            // Tier 4 turns on only the asteroid field at index 6.
            GameManagerMap.listOfPlanets[6].gameObject.GetComponent<Level7AsteroidField>().enabled = true;
        }
        else if (selectedLevel == 4 && currentLevel < 4)
        {
            GameManagerMap.listOfPlanets[4].gameObject.GetComponent<Level5Planet>().enabled = true;
            GameManagerMap.listOfPlanets[1].gameObject.GetComponent<Level2Planet>().enabled = true;
        }
        else if (selectedLevel == 5 && currentLevel == 5)
        {
            // Tier 5 switches off four components, at indices 1, 2, 3 and 5, before enabling the
            // asteroid field.
            GameManagerMap.listOfPlanets[3].gameObject.GetComponent<Level4Planet>().enabled = false;
            GameManagerMap.listOfPlanets[5].gameObject.GetComponent<Level6Planet>().enabled = false;
            GameManagerMap.listOfPlanets[1].gameObject.GetComponent<Level2Planet>().enabled = false;
            GameManagerMap.listOfPlanets[2].gameObject.GetComponent<Level3Planet>().enabled = false;
            GameManagerMap.listOfPlanets[6].gameObject.GetComponent<Level7AsteroidField>().enabled = true;
        }
        else if (selectedLevel == 5 && currentLevel < 5)
        {
            // The restore depends on the first branch. With selectedPath1 at 1, indices 1 and 3
            // turn on and 2 turns off; with 2, indices 2 and 5 turn on and 1 turns off; with 0
            // nothing changes.
            if (selectedPath1 == 1)
            {
                GameManagerMap.listOfPlanets[1].gameObject.GetComponent<Level2Planet>().enabled = true;
                GameManagerMap.listOfPlanets[3].gameObject.GetComponent<Level4Planet>().enabled = true;
                GameManagerMap.listOfPlanets[2].gameObject.GetComponent<Level3Planet>().enabled = false;
            }
            else if (selectedPath1 == 2)
            {
                GameManagerMap.listOfPlanets[2].gameObject.GetComponent<Level3Planet>().enabled = true;
                GameManagerMap.listOfPlanets[5].gameObject.GetComponent<Level6Planet>().enabled = true;
                GameManagerMap.listOfPlanets[1].gameObject.GetComponent<Level2Planet>().enabled = false;
            }
        }
        else if (selectedLevel == 6 && currentLevel == 6)
        {
            GameManagerMap.listOfPlanets[4].gameObject.GetComponent<Level5Planet>().enabled = false;
            GameManagerMap.listOfPlanets[2].gameObject.GetComponent<Level3Planet>().enabled = false;
            GameManagerMap.listOfPlanets[6].gameObject.GetComponent<Level7AsteroidField>().enabled = true;
        }
        else if (selectedLevel == 6 && currentLevel < 6)
        {
            GameManagerMap.listOfPlanets[4].gameObject.GetComponent<Level5Planet>().enabled = true;
            GameManagerMap.listOfPlanets[2].gameObject.GetComponent<Level3Planet>().enabled = true;
        }
        else if (selectedLevel == 7 && currentLevel == 7)
        {
            GameManagerMap.listOfPlanets[3].gameObject.GetComponent<Level4Planet>().enabled = false;
            GameManagerMap.listOfPlanets[4].gameObject.GetComponent<Level5Planet>().enabled = false;
            GameManagerMap.listOfPlanets[5].gameObject.GetComponent<Level6Planet>().enabled = false;
            GameManagerMap.listOfPlanets[7].gameObject.GetComponent<Level8Boss>().enabled = true;
        }
        else if (selectedLevel == 7 && currentLevel < 7)
        {
            if (selectedPath2 == 1)
            {
                // Only the component for the saved second-branch choice returns; for example,
                // selectedPath2 at 3 re-enables index 5.
                GameManagerMap.listOfPlanets[3].gameObject.GetComponent<Level4Planet>().enabled = true;
            }
            else if (selectedPath2 == 2)
            {
                GameManagerMap.listOfPlanets[4].gameObject.GetComponent<Level5Planet>().enabled = true;
            }
            else if (selectedPath2 == 3)
            {
                GameManagerMap.listOfPlanets[5].gameObject.GetComponent<Level6Planet>().enabled = true;
            }
            // The boss at index 7 is switched off whatever selectedPath2 holds.
            GameManagerMap.listOfPlanets[7].gameObject.GetComponent<Level8Boss>().enabled = false;
        }
        else if (selectedLevel == 8 && currentLevel < 8)
        {
            // Selecting tier 8 before it is unlocked re-enables only the asteroid field.
            GameManagerMap.listOfPlanets[6].gameObject.GetComponent<Level7AsteroidField>().enabled = true;
            return;
        }
    }

    /// <summary>
    /// Raises one path-set flag per second so the bars draw in sequence. The chain is set 1 from
    /// tier 1, then set 2 or 3 by selectedPath1, then set 4, 5 or 6 by selectedPath2, then set 7
    /// from tier 7. Example: currentLevel 5, selectedPath1 2 and selectedPath2 2 raise set 1 at 1
    /// s, set 3 at 2 s and set 5 at 3 s, then stop because 5 is below 7.
    /// </summary>
    IEnumerator PathBarDraw()
    {
        // This first wait gives LoadAndSetPosition and Update time to fill in currentLevel and the
        // path choices.
        yield return new WaitForSeconds(1f);
        if (currentLevel == 0)
        {
            // Tier 0 draws only bar 0, because none of the later checks pass.
            pathSet0Unlocked = true;
            yield return new WaitForSeconds(1f);
        }
        if (currentLevel >= 1)
        {
            pathSet1Unlocked = true;
            yield return new WaitForSeconds(1f);
            if (currentLevel >= 2 && selectedPath1 == 1)
            {
                pathSet2Unlocked = true;
                yield return new WaitForSeconds(1f);
                // Set 4 needs selectedPath2 at 1 and tier 4, and set 5 needs 2 and tier 5. So tier
                // 4 with selectedPath2 at 2 draws nothing past set 2.
                if (currentLevel >= 4 && selectedPath2 == 1)
                {
                    pathSet4Unlocked = true;
                    yield return new WaitForSeconds(1f);
                    if (currentLevel >= 7)
                    {
                        pathSet7Unlocked = true;
                        yield return new WaitForSeconds(1f);
                    }
                }
                else if (currentLevel >= 5 && selectedPath2 == 2)
                {
                    pathSet5Unlocked = true;
                    yield return new WaitForSeconds(1f);
                    if (currentLevel >= 7)
                    {
                        pathSet7Unlocked = true;
                        yield return new WaitForSeconds(1f);
                    }
                }
            }
            else if (currentLevel >= 3 && selectedPath1 == 2)
            {
                pathSet3Unlocked = true;
                yield return new WaitForSeconds(1f);
                // This branch leads only to set 5 or set 6, so selectedPath2 at 1 draws nothing
                // after set 3.
                if (currentLevel >= 5 && selectedPath2 == 2)
                {
                    pathSet5Unlocked = true;
                    yield return new WaitForSeconds(1f);
                    if (currentLevel >= 7)
                    {
                        pathSet7Unlocked = true;
                        yield return new WaitForSeconds(1f);
                    }
                }
                else if (currentLevel >= 6 && selectedPath2 == 3)
                {
                    pathSet6Unlocked = true;
                    yield return new WaitForSeconds(1f);
                    if (currentLevel >= 7)
                    {
                        pathSet7Unlocked = true;
                        yield return new WaitForSeconds(1f);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Adds this frame's elapsed seconds, so an empty bar fills in about one second at any frame
    /// rate; Image clamps fillAmount to the 0..1 range.
    /// </summary>
    void FillPathBar(Image pathBar)
    {
        pathBar.fillAmount += Time.deltaTime;
    }
    /// <summary>
    /// Empties the bar at the same rate that FillPathBar fills it.
    /// </summary>
    void DiscardPathBar(Image pathBar)
    {
        pathBar.fillAmount -= Time.deltaTime;
    }
    /// <summary>
    /// Runs every frame from Update. Each raised flag advances its bars one step and clears itself
    /// once they read exactly 1. The exact comparison succeeds because the clamped fill lands on 1
    /// as soon as the sum passes it, which takes about 60 calls at 60 frames per second.
    /// </summary>
    void UnlockedPathBars()
    {
        if (pathSet0Unlocked)
        {
            FillPathBar(pathbar0);
            if (pathbar0.fillAmount == 1) pathSet0Unlocked = false;
        }
        if (pathSet1Unlocked)
        {
            FillPathBar(pathbar1);
            FillPathBar(pathbar2);
            // Two-bar sets stay raised until both bars are full.
            if (pathbar1.fillAmount == 1 && pathbar2.fillAmount == 1) pathSet1Unlocked = false;
        }
        if (pathSet2Unlocked)
        {
            FillPathBar(pathbar3);
            FillPathBar(pathbar4);
            if (pathbar3.fillAmount == 1 && pathbar4.fillAmount == 1) pathSet2Unlocked = false;
        }
        if (pathSet3Unlocked)
        {
            FillPathBar(pathbar5);
            FillPathBar(pathbar6);
            if (pathbar5.fillAmount == 1 && pathbar6.fillAmount == 1) pathSet3Unlocked = false;
        }
        if (pathSet4Unlocked)
        {
            FillPathBar(pathbar7);
            if (pathbar7.fillAmount == 1) pathSet4Unlocked = false;
        }
        if (pathSet5Unlocked)
        {
            FillPathBar(pathbar8);
            if (pathbar8.fillAmount == 1) pathSet5Unlocked = false;
        }
        if (pathSet6Unlocked)
        {
            FillPathBar(pathbar9);
            if (pathbar9.fillAmount == 1) pathSet6Unlocked = false;
        }
        if (pathSet7Unlocked)
        {
            FillPathBar(pathbar10);
            if (pathbar10.fillAmount == 1) pathSet7Unlocked = false;
        }
    }
    /// <summary>
    /// The manager's values are copied first so LevelSelected sees the current tier and selection;
    /// then bars fill, and then bar 0 drains.
    /// </summary>
    private void Update()
    {
        currentLevel = gameManagerMap.currentLevel;
        selectedLevel = gameManagerMap.selectedLevel;
        isChangingLevel = gameManagerMap.isChangingLevel;
        // A request raised during a level change is kept for later frames instead of being
        // dropped.
        if (variableChanged && !isChangingLevel)
        {
            LevelSelected();
            variableChanged = false;
        }
        UnlockedPathBars();
        // LevelSelected clears pathSet0Unlocked when it raises this flag, so bar 0 stops filling
        // as the drain begins.
        if (discardPath0)
        {
            DiscardPathBar(pathbar0);
            if (pathbar0.fillAmount == 0) discardPath0 = false;
        }
    }
}
