using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets a power-up sit untouched for 10 s, then blinks it with gaps that shrink from 0.2 s down to
/// 0.01 s before hiding it.
/// </summary>
public class PowerupTimeout : MonoBehaviour 
{
	void OnEnable()
	{
		// Shown again when it comes back, if it was taken or hidden during a blink.
		GetComponent<Renderer>().enabled = true;
		StartCoroutine (StartCountdown());
	}
	IEnumerator StartCountdown()
	{
		yield return new WaitForSeconds (10f);
		int count = 20;
		while (count > 0) {
			GetComponent<Renderer>().enabled = false;
			// The blink spans 2 × (0.20 + 0.19 + … + 0.01) = 4.2 s in total.
			yield return new WaitForSeconds (count/100f);
			GetComponent<Renderer>().enabled = true;
			yield return new WaitForSeconds (count/100f);
			--count;
		}
		gameObject.SetActive (false);
	}

}
