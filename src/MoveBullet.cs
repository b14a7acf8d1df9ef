/*
 * Moves the object along its own local y axis each physics step at bulletSpeed units per second;
 * inside FixedUpdate, Time.deltaTime gives the fixed step length.
 */
using UnityEngine;

public class MoveBullet : MonoBehaviour
{
	[TextArea(6,10)]
	public string scriptDescription = "Makes the bullets travel forward until they are disabled.\n\nAuthors:\nJordan Vale, X0000000 - Lead programmer";

	[Header ("Speed at which the bullet travels")]
	[Range (1.0f, 50.0f)]
	public float bulletSpeed = 3f;
	[Range (1.0f, 30.0f)]
	public float impulseSpeed = 0f;

	void FixedUpdate () 
	{
		transform.Translate(0, bulletSpeed * Time.deltaTime, 0);
	}
}
