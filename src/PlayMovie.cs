/*
 * Plays a full-screen splash movie that any input can cancel, then loads the MainMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

public class PlayMovie : MonoBehaviour {

    void Start()
    {
        Handheld.PlayFullScreenMovie("splashIndentTVIIFade.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        StartCoroutine(SwitchToMenu());
    }

    IEnumerator SwitchToMenu()
    {
        // This runs as soon as the coroutine starts, before its first yield, so the zero-second
        // wait does not delay the scene load.
        SceneManager.LoadScene("MainMenu");
        yield return new WaitForSeconds(0);
    }
}
