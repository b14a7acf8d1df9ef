using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// This script is used to load a scene in the loading screen. It has Async loading, meaning that it will load in assets in the
/// time that it stalls on the loading screen, before it actually opens the new scene.
/// </summary>
public class LoadMap : MonoBehaviour {
	[TextArea(6, 10)]
	public string scriptDescription = "This script is used to load a scene in the loading screen. It has Async loading, meaning that it will load in assets in the time that it stalls on the loading screen, before it actually opens the new scene." +
										"\n\nAuthors:\nAlex Morgan, X0000000 - Lead programmer";

	private void Start()
	{
		StartCoroutine("LoadNewLevel");
	}

	IEnumerator LoadNewLevel() {
		// Holds the loading screen for 1.5 seconds before the scene load begins.
		yield return new WaitForSeconds (1.5F);	//Waiting a bit to load

		AsyncOperation async = SceneManager.LoadSceneAsync ("MapScreen");	//Loading map asyncronously

		// Yielding a bool waits one frame, so this polls the load once per frame until it
		// finishes.
		while (!async.isDone) {
			yield return async.isDone;
		}
		// Reached only after the asynchronous load reports done.
		if (SceneManager.GetActiveScene().name != "MapScreen") SceneManager.LoadScene("MapScreen");	//Loading required assets and unloading old scene
	}
}
