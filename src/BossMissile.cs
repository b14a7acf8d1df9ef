/*
 * Controls a pooled homing missile that is reused by being deactivated and re-enabled. Each
 * activation starts a ten-second lifetime and its particles; while movementSpeed is above 0.7 it
 * faces and steers toward the object named Player, and the speed decays by 1% per fixed step. Once
 * slow enough it arms its trigger and is pushed forward by rigidbody impulses, exploding on the
 * next contact, when shot down or when the lifetime runs out. explode restores speed and health so
 * the next activation starts fresh.
 */
using System;
using System.Collections;
using UnityEngine;

public class BossMissile : MonoBehaviour
{ 
    //Special variables
    private float	initMovSpeed;
    private float	initHealth;
    private Transform	target;
	private PlayerControls  playerControlScript;
    private CharacterController controller;
    private Collider            col;
	private bool collisionActive;
	public ParticleSystem   spawnParticle, traceParticle;

    [Header ("Movement settings")]
    [Range (0,10)]
	public float movementSpeed = .2f;

	[Header ("Health")]
	[Range (1,20)]
	public float health = 10f;

	virtual protected void Start()
	{
		//Special
		target = GameObject.Find ("Player").GetComponent <Transform>();
		playerControlScript = target.GetComponent <PlayerControls>();
        col = GetComponentInChildren <CapsuleCollider>();
        controller = GetComponent <CharacterController>();
        // With detectCollisions off, other moving bodies do not collide with the controller
        // itself.
        controller.detectCollisions = false;
		// Initial speed and health are stored once here and restored by explode on each reuse.
		initMovSpeed = movementSpeed;
		collisionActive = false;
		initHealth = health;
	}

	void OnEnable()
	{
		// OnEnable runs on every reactivation; deactivating the object stops the previous lifetime
		// coroutine, so only the newest timer can explode it.
		StartCoroutine (DestroyAfterLifetime (10));
		spawnParticle.Play ();
		traceParticle.Play ();
		collisionActive = false;
	}

	virtual protected void TargetPlayer()
	{
		if (target) 
		{
			controller.transform.LookAt (target.transform.position);
		}
	}

	virtual protected void MoveAI()
	{
		controller.Move (Vector3.Normalize (target.transform.position - controller.transform.position) * Time.deltaTime * movementSpeed);

		// Example: a speed of 5 falls below 0.7 after about 196 fixed steps (5 × 0.99^196 ≈ 0.7);
		// the default 0.2 is already below, so such a missile arms at once.
		movementSpeed *= .99f;
	}

	virtual protected void FixedUpdate()
	{
		if (movementSpeed > 0.7f)
        {
			TargetPlayer();
			MoveAI ();
		}
		else
        {
			collisionActive = true;
			GetComponent <Rigidbody>().freezeRotation = true;
			// The impulse is added on every fixed step once armed, so forward speed keeps growing
			// until the missile explodes.
			GetComponent <Rigidbody>().AddForce (transform.forward * 2, ForceMode.Impulse);
		}
	}

	//Take damage from Player and affect health and death
	virtual public void takeDamage(float damage)
	{
		// A missile that an armed contact has just exploded keeps its fresh health for reuse.
		if (!gameObject.activeSelf) return;
		health -= damage;
		Debug.Log (damage);
		// Health below 1 counts as destroyed; with the default 10, hits totalling more than 9
		// explode it.
		if (health < 1f)
        {
			explode();
		}
	}

	//Damage other enemies on impact and take damage from player bullets
	void OnTriggerEnter (Collider col)
	{
		if (collisionActive) 
		{
			// An armed missile deals 30 to the MiniBoss, 20 to enemies and other missiles, 100 to
			// any boss part and nothing to the Player, and it explodes on any contact.
			if (col.gameObject.name == "MiniBoss")      col.gameObject.GetComponentInParent <MiniBoss1>().takeDamage(30f);

		    else if (col.gameObject.tag != "Player")
			{
				if (col.gameObject.tag == "Enemy")          col.gameObject.GetComponentInParent <EnemyType1>().takeDamage(20f);
				else if (col.gameObject.tag == "Missile")   col.gameObject.GetComponentInParent <BossMissile>().takeDamage(20f);
                else if (col.gameObject.tag == "Boss" || col.gameObject.tag == "BossBlaster" || col.gameObject.tag == "BossBeam" || col.gameObject.tag == "BossMissileLauncher")     col.gameObject.GetComponentInParent <Boss>().takeDamage(100f);
			}    

			explode ();
		}
		
		//The missile is taking damage from player bullets
		if (col.gameObject.tag == "playerBullet")
		{
			if (col.gameObject.name == "BulletYellowParticle(Clone)")
			{
				if (playerControlScript.powerDamage)    takeDamage(playerControlScript.blasterDamage * playerControlScript.damageMultiplier);
				else                                    takeDamage(playerControlScript.blasterDamage);
		        col.gameObject.GetComponent<DestroyBullet>().DestroyFromAnotherScript();
			}
            
        else if (col.gameObject.name == "BulletBlueParticle(Clone)")
            {
                if (playerControlScript.powerDamage)    takeDamage(playerControlScript.gaussDamage * playerControlScript.damageMultiplier - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff);
		        else                                    takeDamage(playerControlScript.gaussDamage - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff);
		        // Unlike on the boss parts, a blue bullet is destroyed on hitting a missile, so
		        // its falloff never grows here.
		        col.gameObject.GetComponent<DestroyBullet>().DestroyFromAnotherScript();
            }
		 
		    else if (col.gameObject.name == "BulletFreeze(Clone)")    takeDamage(playerControlScript.freezeDamage * 5);
		}
	}

	//Explode, reset and deactivate the missile
	void explode()
	{
		// Zeroing velocity clears the built-up impulses so a reused missile does not carry them
		// into its next activation.
		GetComponent <Rigidbody>().velocity = new Vector3 (0f, 0f, 0f);
		movementSpeed = initMovSpeed;
		traceParticle.Stop();
		GetComponent<FireParticleEnemy> ().Fire ();
		health = initHealth;
		gameObject.SetActive (false);
	}

	//Countdown for exploding the missile after a given amount of time
	IEnumerator DestroyAfterLifetime(int lifetime)
	{
		// Waits lifetime seconds, which is 10 when started from OnEnable, then explodes the
		// missile.
		yield return new WaitForSeconds(lifetime);
		explode ();
	}
}
