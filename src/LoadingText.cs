/*
 * Animates the Text on the object named "loadingText" as "Loading" with zero to three dots,
 * repeating without end: FixedUpdate starts TextDots only while the flag shows no cycle is
 * running, and each cycle clears the flag when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animates the loding screen text by adding and removing '.'s.
/// </summary>
public class LoadingText : MonoBehaviour
{
	private Text loadingText;

	[TextAreaAttribute (6, 10)]
	public string scriptDescription = "Animates the loading screen text by adding and removing '.'s." +
										"\n\nAuthors:\nAlex Morgan, X0000000 - Lead programmer";

	private bool textDotsActive = false;

	// Use this for initialization
	void Start ()
	{
		loadingText = GameObject.Find ("loadingText").GetComponent<Text>();
	}

	IEnumerator TextDots()
	{
		// Set before the first yield, so FixedUpdate calls during this cycle don't start a second
		// overlapping one.
		textDotsActive = true;

		loadingText.text = "Loading";
		yield return new WaitForSeconds (0.5f);
		loadingText.text = "Loading.";
		yield return new WaitForSeconds (0.5f);
		loadingText.text = "Loading..";
		yield return new WaitForSeconds (0.5f);
		loadingText.text = "Loading...";
		// One full cycle lasts 0.5 + 0.5 + 0.5 + 0.7 = 2.2 seconds before the next begins.
		yield return new WaitForSeconds (0.7f);

		textDotsActive = false;
	}

	private void FixedUpdate()
	{
		if (textDotsActive == false)
			StartCoroutine ("TextDots");
	}
}
