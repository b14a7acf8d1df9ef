/*
 * Deactivates a pooled particle object timeDestroy seconds after each enable, so it returns to the
 * pool without being destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyParticle : MonoBehaviour 
{
	[TextArea(6,10)]
	public string scriptDescription = "Disables the bullet particles after a set time limit. The particles are then repositioned and re-enabled once they are needed again, from the pooling system.\n\nAuthors:\nJordan Vale, X0000000 - Lead programmer";

	/// <summary>
	/// The inspector slider keeps the lifetime between 0.1 and 5 seconds.
	/// </summary>
	[Range(0.1f, 5.0f)]
	public float timeDestroy = 1f;

	void OnEnable () 
	{
		StartCoroutine("DestroyAfterTime");
	}

	void OnDisable()
	{
		CancelInvoke ();

	}
	IEnumerator DestroyAfterTime()
	{
		yield return new WaitForSeconds(timeDestroy);
		gameObject.SetActive(false);
	}
}
