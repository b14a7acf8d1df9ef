using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    //Multiple-line text for scriptDescription
    [TextArea(6, 10)]
    public string scriptDescription = "This script is used to load a scene in the loading screen. It has Async loading, meaning that it will load in assets in the time that it stalls on the loading screen, before it actually opens the new scene." +
    "\n\nAuthors:\nAlex Sample, K0000000 - Lead programmer";

    //Is declared by selectedLevel to see which level previouslt got selected
    int selectedLevel = 0;
    //What the level is supposed to be called
    string levelName = null;

    void Start()
    {
        //Declarations
        selectedLevel = PlayerPrefs.GetInt("selectedLevel"); //Gets the integer value of the previously chosen level.

        // selectedLevel maps to a scene name. Each name must match a scene in the build settings,
        // or the load fails at runtime.
        if (selectedLevel == 1)
        {
            levelName = "GameLevel1";
        }
        else if (selectedLevel == 2)
        {
            levelName = "GameLevel2";
        }
        else if (selectedLevel == 3)
        {
            levelName = "GameLevel3";
        }
        else if (selectedLevel == 4)
        {
            levelName = "GameLevel4";
        }
        else if (selectedLevel == 5)
        {
            levelName = "GameLevel5";
        }
        else if (selectedLevel == 6)
        {
            levelName = "GameLevel6";
        }
        else if (selectedLevel == 7)
        {
            levelName = "GameLevel7AsteroidField";
        }
        else if (selectedLevel == 8)
        {
            levelName = "GameLevel8Boss";
        }
        else
            levelName = "GameLevel1"; //If for some reason selectedLevel is not correctly set, autoload level 1. This will most likely never be used, but its a failsafe nonetheless.
        // Called by name as a string, so the method name must stay "LoadNewLevel".
        StartCoroutine("LoadNewLevel");
    }

    IEnumerator LoadNewLevel() {
        // The wait is scaled time, so a Time.timeScale of 0 from pausing would hold it forever.
        yield return new WaitForSeconds(1.5f); //Wait 1.5s for scene transition to progress.
        AsyncOperation level = SceneManager.LoadSceneAsync(levelName);
        while (!level.isDone)
        {
            yield return level.isDone;
        }
        // The async load has switched scenes by now; load directly only if it has not.
        if (SceneManager.GetActiveScene().name != levelName) SceneManager.LoadScene(levelName);
    }
}
