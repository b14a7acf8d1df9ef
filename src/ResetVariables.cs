/*
 * Clears per-planet state flags on the map screen, based on the level currently chosen in the
 * scene's GameManagerMap. Start caches that manager, and both public methods read its 1-based
 * selectedLevel and its static listOfPlanets on every call, so neither may run before Start.
 * ResetVariablesOnReach sets playerReachedPlanet and cameraZoom to false on the chosen planet and
 * a fixed group of other planets. ChangePlanetWhileLerping sets changeLevel to false on that same
 * group but leaves the chosen planet alone. A level number outside 1 to 8 matches no branch, so
 * nothing changes.
 */
using UnityEngine;

public class ResetVariables : MonoBehaviour
{
    /// <summary>
    /// Set once in Start and read by both public methods; until Start has run it is null, and
    /// either method would throw a NullReferenceException on its first line.
    /// </summary>
    private GameManagerMap gameManagerMap;

    /// <summary>
    /// TextArea(6, 10) makes the Inspector show this string as a multi-line box that is at least 6
    /// and at most 10 lines tall.
    /// </summary>
    [TextArea(6, 10)]
    public string scriptDescription = "This script is used as an addition to the map screen level selection. It is only called through the planet scripts (i.e. Level1Planet, Level2Planet, Level7AsteroidField, etc.).\n\nThe player can select another level while already lerping to a previously selected level.\n\nIn order to allow this behaviour, certain variables need to be disabled or reset.Because the planet scripts derrive from one another it is more efficient to keep this functionality in a separate script to be called only when needed.\n\nAuthors:\nAlex Morgan, K0000000 - Lead programmer";

    // Use this for initialization
    void Start()
    {
        // GameObject.Find searches only active objects and returns null when no object is named
        // "GameManager", in which case this call throws. The object must carry a GameManagerMap
        // component, because both methods read selectedLevel through this reference.
        gameManagerMap = GameObject.Find("GameManager").GetComponent<GameManagerMap>();
    }

    /// <summary>
    /// Works out from the selected level which slots of GameManagerMap.listOfPlanets to touch, then
    /// sets playerReachedPlanet and cameraZoom to false on each of them. Slot n holds level n+1,
    /// and the code reads each slot as one fixed type: Level1Planet to Level6Planet for slots 0 to
    /// 5, Level7AsteroidField for slot 6 and Level8Boss for slot 7. A slot without that exact
    /// component makes its line throw. Each group includes the selected planet itself, so both
    /// flags on the chosen planet are always cleared as well.
    /// </summary>
    public void ResetVariablesOnReach()
    {
        // Read once, so a change to selectedLevel made while this method runs does not switch it
        // to another branch. The value is 1-based: level 1 maps to slot 0.
        int selectedLevel = gameManagerMap.selectedLevel;

        //1st level is selected
        if (selectedLevel == 1)
        {
            // The group for level 1 is slots 0, 1 and 2, which are levels 1, 2 and 3. The test for
            // true only skips a write when the flag is already false, so after these lines each
            // flag reads false either way.
            if (GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet = false;

            // The cameraZoom lines cover the same slots as the playerReachedPlanet lines above
            // them. Keep the two lists matched when a planet is added to or removed from a group.
            if (GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom = false;
        }
        //2nd level is selected
        else if (selectedLevel == 2)
        {
            // Level 2 uses slots 0 to 4 (levels 1 to 5), the largest run of consecutive slots in
            // this method. Slots 3 and 4 must hold Level4Planet and Level5Planet.
            if (GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet = false;

            if (GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom = false;
        }
        //3rd level is selected
        else if (selectedLevel == 3)
        {
            // Level 3 uses slots 0, 1, 2, 4 and 5, and leaves out slot 3. The Level4Planet flags
            // are therefore left as they are when level 3 is selected.
            if (GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().playerReachedPlanet = false;

            if (GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().cameraZoom = false;
        }
        //4th level is selected
        else if (selectedLevel == 4)
        {
            // Level 4 uses slots 1, 3, 4 and 6. The lines are not in slot order, and that is
            // harmless, because each line writes its own flag and no line reads a value that
            // another line writes.
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet = false;

            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom = false;
        }
        //5th level is selected
        else if (selectedLevel == 5)
        {
            // Level 5 uses slots 1 to 6, and touches every planet except levels 1 and 8. For
            // example, with selectedLevel 5 the slots cleared are 3, 4, 5, 1, 2 and 6, in that
            // order.
            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet = false;

            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom = false;
        }
        //6th level is selected
        else if (selectedLevel == 6)
        {
            // Level 6 uses slots 2, 4, 5 and 6, which are levels 3, 5, 6 and 7.
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet = false;

            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom = false;
        }
        //7th level is selected
        else if (selectedLevel == 7)
        {
            // Level 7 uses slots 3, 4, 5, 6 and 7. This is one of only two groups that reach slot
            // 7, so listOfPlanets needs at least eight entries whenever level 7 or 8 can be
            // selected.
            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().playerReachedPlanet = false;
            // Slot 7 is the only slot read as Level8Boss; it comes before slot 6 here, but the
            // cameraZoom lines below take them in slot order.
            if (GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet = false;           

            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().cameraZoom == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().cameraZoom == true) GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().cameraZoom = false;
        }
        //8th level is selected
        else if (selectedLevel == 8)
        {
            // Level 8 uses only slots 6 and 7, which are levels 7 and 8.
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().playerReachedPlanet = false;
            if (GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().playerReachedPlanet == true) GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().playerReachedPlanet = false;
            
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().cameraZoom = false;
            if (GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().cameraZoom == true) GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().cameraZoom = false;
        }
    }

    /// <summary>
    /// Sets changeLevel to false on the planets in the selected level's group, using the same
    /// selectedLevel and listOfPlanets as ResetVariablesOnReach. Each group here is that method's
    /// group for the same level with the selected slot removed. For level 4, the group {1, 3, 4, 6}
    /// minus slot 3 leaves {1, 4, 6}. So the chosen planet keeps its own changeLevel while the
    /// others in its group have theirs cleared.
    /// </summary>
    public void ChangePlanetWhileLerping()
    {
        // As in ResetVariablesOnReach, a value outside 1 to 8 matches no branch and the method
        // returns without writing anything.
        int selectedLevel = gameManagerMap.selectedLevel;
        
        //1st level is selected
        if (selectedLevel == 1)
        {
            // Level 1 clears slots 1 and 2. Slot 0, the selected planet, is left untouched.
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().changeLevel == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().changeLevel == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().changeLevel = false;

        }
        //2nd level is selected
        else if (selectedLevel == 2)
        {
            // Level 2 clears slots 0, 2, 3 and 4 and skips slot 1, its own.
            if (GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().changeLevel == true) GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().changeLevel == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().changeLevel == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel = false;

        }
        //3rd level is selected
        else if (selectedLevel == 3)
        {
            // Level 3 clears slots 0, 1, 4 and 5. Slot 2 is excluded as its own, and slot 3 is not
            // in the level 3 group in either method.
            if (GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().changeLevel == true) GameManagerMap.listOfPlanets[0].GetComponent<Level1Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().changeLevel == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().changeLevel == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().changeLevel = false;
        }
        //4th level is selected
        else if (selectedLevel == 4)
        {
            // Level 4 clears slots 1, 4 and 6, which are levels 2, 5 and 7.
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().changeLevel == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().changeLevel == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().changeLevel = false;
        }
        //5th level is selected
        else if (selectedLevel == 5)
        {
            // Level 5 clears slots 3, 5, 1, 2 and 6. Its own slot 4 is the only one from its
            // ResetVariablesOnReach group that is left out.
            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().changeLevel == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().changeLevel == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().changeLevel == true) GameManagerMap.listOfPlanets[1].GetComponent<Level2Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().changeLevel == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().changeLevel == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().changeLevel = false;
        }
        //6th level is selected
        else if (selectedLevel == 6)
        {
            // Level 6 clears slots 4, 2 and 6 and skips its own slot 5.
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().changeLevel == true) GameManagerMap.listOfPlanets[2].GetComponent<Level3Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().changeLevel == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().changeLevel = false;
        }
        //7th level is selected
        else if (selectedLevel == 7)
        {
            // Level 7 clears slots 3, 4, 5 and 7 and skips its own slot 6. Slot 7 must hold a
            // Level8Boss component.
            if (GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().changeLevel == true) GameManagerMap.listOfPlanets[3].GetComponent<Level4Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel == true) GameManagerMap.listOfPlanets[4].GetComponent<Level5Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().changeLevel == true) GameManagerMap.listOfPlanets[5].GetComponent<Level6Planet>().changeLevel = false;
            if (GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().changeLevel == true) GameManagerMap.listOfPlanets[7].GetComponent<Level8Boss>().changeLevel = false;
        }
        //8th level is selected
        else if (selectedLevel == 8)
        {
            // Level 8 clears only slot 6, the Level7AsteroidField planet, because its group has no
            // other slot besides its own slot 7.
            if (GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().changeLevel == true) GameManagerMap.listOfPlanets[6].GetComponent<Level7AsteroidField>().changeLevel = false;
        }
    }
}
