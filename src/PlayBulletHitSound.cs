/*
 * Plays a random hit clip on the attached AudioSource at half volume with a varied pitch.
 */
using UnityEngine;

public class PlayBulletHitSound : MonoBehaviour {

	AudioSource source;
	public AudioClip[] hitSounds = new AudioClip[3];
	
	void Start () 
	{
		source = GetComponent<AudioSource> ();
	}

	public void PlaySound () 
	{
		RandomSound ();
	}

	void RandomSound()
	{
		int randomSound = Random.Range (0, 3);
		source.clip = hitSounds [randomSound];
		source.volume = 0.5f;
		// Random.value lies between 0 and 1, so the pitch falls between 0.5 and 1.5.
		source.pitch = Random.value + 0.5f;
		source.Play ();
	}
}
