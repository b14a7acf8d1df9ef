/*
 * Runs the life cycle of a pooled bullet. Each enable restores its collider, trail and flight
 * particles, clears gaussDamageFalloff and starts a timer. The bullet ends either by timing out or
 * through a hit reported by DestroyFromAnotherScript. Both endings stop collisions and flight
 * effects, play the impact effect for one second, then deactivate the object so the pool can hand
 * it out again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyBullet : MonoBehaviour {

	[TextArea(6,10)]
	public string scriptDescription = "Disables the bullets after a set time limit. The bullets are then repositioned and re-enabled once they are needed again, from the pooling system.\n\nAuthors:\nJordan Vale, X0000000 - Lead programmer";

	public ParticleSystem bulletEmitter;
	public TrailRenderer trailEmitter;
	public ParticleSystem glowEmitter;
	public ParticleSystem impactEmitter;
	public Collider bulletCollider;
	public float gaussDamageFalloff = 0.0f;

	/// <summary>
	/// Every reset step is needed because a reused bullet comes back as its last teardown left it:
	/// collider off, emitters stopped, impact effect possibly still playing.
	/// </summary>
	void OnEnable () 
	{
		if (!bulletCollider.enabled) bulletCollider.enabled = true;
		if (bulletEmitter.isStopped) bulletEmitter.Play ();
		if (glowEmitter.isStopped) glowEmitter.Play ();
		if (!trailEmitter.enabled) trailEmitter.enabled = true;
		if (impactEmitter.isPlaying) impactEmitter.Stop ();
		gaussDamageFalloff = 0;
		StartCoroutine("DestroyAfterTime");
	}

	void OnDisable()
	{
		CancelInvoke ();

	}

	public void DestroyFromAnotherScript()
	{
		StartCoroutine ("DestroyOnHit");

	}

	IEnumerator DestroyOnHit()
	{
		bulletCollider.enabled = false;
		bulletEmitter.Stop();
		glowEmitter.Stop();
		trailEmitter.enabled = false;
		impactEmitter.Play();
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A bullet that hits nothing flies two seconds and shows its impact effect one more, so it
	/// returns to the pool three seconds after being enabled; deactivating the object also ends
	/// this coroutine when a hit came first.
	/// </summary>
	IEnumerator DestroyAfterTime()
	{
		yield return new WaitForSeconds(2f);
		bulletCollider.enabled = false;
		bulletEmitter.Stop();
		glowEmitter.Stop();
		trailEmitter.enabled = false;
		impactEmitter.Play();
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
	}
}
