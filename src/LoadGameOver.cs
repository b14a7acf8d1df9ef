using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGameOver : MonoBehaviour
{
    //Multiple-line text for scriptDescription
    [TextArea(6, 10)]
    public string scriptDescription = "This script is used to load a scene in the loading screen. It has Async loading, meaning that it will load in assets in the time that it stalls on the loading screen, before it actually opens the new scene." +
    "\n\nAuthors:\nAlex Sample, K0000000 - Lead programmer";

    void Start()
    {
        // StartCoroutine is called with a string, so renaming LoadNewLevel breaks this call
        // without a compile error.
        StartCoroutine("LoadNewLevel");
    }

    IEnumerator LoadNewLevel()
    {
        yield return new WaitForSeconds(1.5f); //To make it so the scene transition can complete
        // The async load swaps to GameOver once it finishes; the LoadScene after the loop loads it
        // only if it has not.
        AsyncOperation level = SceneManager.LoadSceneAsync("GameOver");
        while (!level.isDone)
        {
            yield return level.isDone;
        }
        if (SceneManager.GetActiveScene().name != "GameOver") SceneManager.LoadScene("GameOver");
    }
}
