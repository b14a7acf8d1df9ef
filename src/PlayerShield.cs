/*
 * Tracks the player's shield charge and ends a life when the ship is hit with the shield down.
 * Trigger contacts drain the charge by an amount chosen from the other collider's tag, and each
 * drain may lower maxShield, the cap recharge can reach. Update refreshes the UI bars, recharges
 * after a delay, counts down timers and derives shieldEnabled from the charge. GameOver plays the
 * explosion, then either reloads the map with one life fewer or sends the player to the game-over
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CnControls;

public class PlayerShield : MonoBehaviour 
{
	#region Variables
	#region Private variables
	/// <summary>
	/// Bar showing the current charge; actualShield shows the cap.
	/// </summary>
	Image currentShield;
	Image actualShield;
	Image rechargeBar;
	Image redFlash;
	Vector3 movementShoot;

	ParticleSystem playerExplode;
	GameManager gameManager;
	FadeInOut fadeScript;
	NewWave newWaveScript;
	ScoreManager scoreManager;
	Material initMat;
	/// <summary>
	/// Guards GameOver so overlapping hits cost only one life.
	/// </summary>
	bool gameOverStarted;
	#endregion
	#region Public variables
	[Header("Materials")]
	public Material hurtMaterial;
	public GameObject playerBody;
	public GameObject turretBody;
	public GameObject turretGun;
	public GameObject thePlayer;
	EnemyType1 enemyScript;
	#endregion
	#region Player Settings

	/// <summary>
	/// Recharge stops at this cap, which SetMaxShield sets to 100, 75, 50 or 25 and a fatal hit
	/// sets to 0.
	/// </summary>
	public int maxShield = 100;
	public bool armour = false;

	[Header("Player settings")]
	[ReadOnly]
	public bool godMode = false;
	#endregion
	#region Shield Settings
	[Header("Shield settings")]
	[ReadOnly]
	public bool shieldEnabled = false;
	[Range(0.1f, 10.0f)]
	public float shieldRechargeRate = 5f;
	[Range(0.1f, 10.0f)]
	public float timeBeforeShieldRegenerates = 1f;
	/// <summary>
	/// shieldTimer delays recharge after damage; hitTimer is a 0.2 second cooldown on body
	/// collisions.
	/// </summary>
	float shieldCharge = 100f;
	float shieldTimer = 0f;
	float hitTimer = 0f;
	#endregion
	#region Ship Materials
	[Header("Ship materials")]
	public List<Material> shipMaterial = new List<Material>();
	#endregion

	#endregion
	#region Functions
	void Start ()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		newWaveScript = gameManager.gameObject.GetComponent<NewWave>();
		currentShield = GameObject.Find("MainShieldOverlay").GetComponent<Image>();
		actualShield = GameObject.Find("MainShield").GetComponent<Image>();
		redFlash = GameObject.Find("RedFlash").GetComponent<Image>();
		playerExplode = GameObject.Find("PlayerExplosionYellow").GetComponent<ParticleSystem>();
		fadeScript = GameObject.Find("Main Camera").GetComponent<FadeInOut>();
		scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();

		// Load material data from PlayerPrefs
		switch (PlayerPrefs.GetInt("skinSelected")) {
		case 1:
			initMat = shipMaterial [0];
			break;
		case 2:
			initMat = shipMaterial [1];
			break;
		case 3:
			initMat = shipMaterial [2];
			break;
		case 4:
			initMat = shipMaterial [3];
			break;
		case 5:
			initMat = shipMaterial [4];
			break;
		default:
			initMat = shipMaterial [0];
			break;
		}
	}
	private void ShieldUI()
	{
		// Both bars divide by 100: a charge of 60 fills 0.6 and a cap of 75 fills 0.75.
		currentShield.fillAmount = shieldCharge / 100f;
		actualShield.fillAmount = maxShield * 0.01f;
	}
	private void RechargeShield()
	{
		if (shieldTimer <= 0 && shieldCharge < maxShield) {
			// An idle aim stick recharges nine times faster than aiming: at rate 5, 15 per second
			// against about 1.67.
			if (movementShoot.sqrMagnitude < 0.001f)
				shieldCharge += Time.deltaTime * (shieldRechargeRate * 3);
			else
				shieldCharge += Time.deltaTime * (shieldRechargeRate / 3);
		}
	}
		
	private void SetMaxShield(float health) {
		// Bands use strict comparisons: 80 gives 100, 75 gives 75, 51 gives 75, 50 gives 50, and
		// 10 gives 25, so heavy damage lowers how far the shield can refill.
		if (health > 75) {
			maxShield = 100;
		} else if (health > 50) {
			maxShield = 75;
		} else if (health > 25) {
			maxShield = 50;
		} else {
			maxShield = 25;
		}
	}

	void OnTriggerStay(Collider col) 
	{
		if(col.gameObject.tag == "enemyBeam") 
		{
			if (gameManager.vibrationEnabled) VibrationManager.Vibrate (100);
			scoreManager.DamageTaken ();
			shieldTimer = timeBeforeShieldRegenerates;
			// The drain repeats on every physics step of contact, so it grows with how long the
			// beam is touched.
			shieldCharge = shieldCharge - 0.3f;
			SetMaxShield (shieldCharge);
			StartCoroutine (BlinkRed ());
			// A beam hit while the shield is down starts GameOver; only the first one of the
			// contact runs.
			if (!shieldEnabled)
			{
				maxShield = 0;
				shieldTimer = timeBeforeShieldRegenerates;
				GetComponent<LineRenderer> ().enabled = false;
				StartCoroutine(GameOver());
			}
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// Wave transitions, god mode, the play-area edge and power-ups never cause damage.
		if (godMode == false && col.gameObject.tag != "edgeCollider" && !newWaveScript.switchingWave && col.gameObject.tag != "PowerUp")
		{
			enemyScript = col.gameObject.GetComponentInParent<EnemyType1> ();
			scoreManager.DamageTaken ();
			// Enemy bullets are sent into their hit teardown rather than passing through.
			if(col.gameObject.tag == "enemyBullet") col.GetComponent<DestroyBullet>().DestroyFromAnotherScript();
			if (shieldEnabled == true)
			{
				if (gameManager.vibrationEnabled) VibrationManager.Vibrate (100);
				shieldTimer = timeBeforeShieldRegenerates;
				if (armour == false)
				{
					// Ramming during a dash costs 20 without an EnemyType1 parent, 15 against an
					// unfrozen enemy and nothing against a frozen one.
					if(col.gameObject.tag == "Enemy" && GetComponent<PlayerControls>().dashActive == true && hitTimer <= 0)
					{
						if (enemyScript == null) {
							shieldCharge -= 20;
						} else {
							if (!enemyScript.isFrozen)
								shieldCharge -= 15;
						}

					}
					else if (col.gameObject.tag == "Enemy" && hitTimer <= 0)
					{
						if (enemyScript == null) {
							shieldCharge -= 25;
						} else {
							// An ordinary collision costs 10 against a frozen enemy and 24
							// otherwise, or 25 without an EnemyType1 parent.
							if (enemyScript.isFrozen)
								shieldCharge -= 10;
							else
								shieldCharge -= 24;
						}

					}
					else if (col.gameObject.tag == "enemyBullet")
					{
						// Bullets and missiles skip the hitTimer check, so several can land within
						// one cooldown.
						shieldCharge -= 5;
					}
					else if(col.gameObject.tag == "asteroid" && hitTimer <= 0)
					{ 
						// Damage rises with the asteroid's speed: 20 plus 6 gives 26.
						shieldCharge -= 20 + col.gameObject.GetComponent<Rigidbody>().velocity.magnitude;
					}
					else if (col.gameObject.tag == "Missile")
					{
						shieldCharge -= 23;
					}
					else if (col.gameObject.tag == "Boss" && hitTimer <= 0)
					{
						shieldCharge -= 24;
					}
					SetMaxShield (shieldCharge);
					StartCoroutine (BlinkRed ());
				}
				else if (armour == true)
				{
					// Armour absorbs the whole hit and is used up.
					armour = false;
					GetComponent<PlayerControls> ().shieldParticle.Stop ();
				}
				// Below 5, a second blink starts, and BlinkRed keeps rescheduling itself until the
				// charge recovers.
				if (shieldCharge < 5)
				{
					StartCoroutine(BlinkRed());
				}
			} else if(!shieldEnabled && hitTimer <= 0 && !gameManager.isTutorial){
				maxShield = 0;
				shieldTimer = timeBeforeShieldRegenerates;
				GetComponent<LineRenderer> ().enabled = false;
				StartCoroutine(GameOver());
			}
			// Set after every contact that passes the first filter, including fatal and armoured
			// ones.
			hitTimer = 0.2f;
		}
	}

	IEnumerator GameOver() 
	{
		// A life is lost once: later calls while the ship is exploding do nothing.
		if (gameOverStarted) yield break;
		gameOverStarted = true;
		if (gameManager.vibrationEnabled) VibrationManager.Vibrate (1000);
		gameManager.controlsEnabled = false;
		// Three explosion bursts 0.1 seconds apart, then the ship is hidden and its collider
		// disabled; about 5.4 seconds pass before lives are counted.
		playerExplode.Emit(1);
		playerExplode.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(0.1f);
		playerExplode.Emit(1);
		yield return new WaitForSeconds(0.1f);
		playerExplode.Emit(1);
		turretBody.SetActive (false);
		playerBody.SetActive (false);
		turretGun.SetActive (false);
		playerBody.GetComponentInParent<Collider> ().enabled = false;
		yield return new WaitForSeconds(0.2f);
		gameManager.GetComponent<NewWave>().StartGameOver();
		yield return new WaitForSeconds(1f);
		fadeScript.BeginFade (1, 0.2f);
		yield return new WaitForSeconds(4f);
		gameManager.playerLives--;
		int lives = gameManager.playerLives;

		// The remaining lives are saved and the map reloaded; with none left, the save is cleared
		// and the game-over scene loads.
		if (gameManager.playerLives > 0)
		{
			PlayerPrefs.SetInt("playerLives", lives);
			PlayerPrefs.SetInt("continuingGame", 1);
			SceneManager.LoadScene("LoadingScreenMap");
		}
		else
		{
			PlayerPrefs.SetInt("playerLives", -1);
			PlayerPrefs.SetInt("saveExists", 0); // Game over
			PlayerPrefs.SetInt("GameOverScene", 1);
			SceneManager.LoadScene("LoadingScreenGameOver");
		}
	}

	void Timers() 
	{
		if (shieldTimer > 0) shieldTimer -= Time.deltaTime;
		if (hitTimer > 0)    hitTimer    -= Time.deltaTime;
	}

	void GetJoystickInput()
	{
        movementShoot = new Vector3(CnInputManager.GetAxis("AimHorizontal"), CnInputManager.GetAxis("AimVertical"), 0);
    }

	void Update ()
	{
		ShieldUI ();
		RechargeShield ();
		Timers ();
		GetJoystickInput ();
		// A charge under 1 counts as no shield, so the next body hit ends the life.
		if (shieldCharge < 1) shieldEnabled = false;
		else if (shieldCharge >= 1) shieldEnabled = true;
		godMode = gameManager.godMode;
		gameManager.shieldActive = shieldEnabled;

	}

	IEnumerator BlinkRed()
	{
		// Every child mesh takes the hurt material; after 0.3 seconds the body returns to the
		// chosen skin and the turret and gun to the first material.
		MeshRenderer[] rendChildren = GetComponentsInChildren<MeshRenderer> ();
		foreach (Renderer rend in rendChildren)
		{
			rend.material = hurtMaterial;
		}
		yield return new WaitForSeconds(0.3f);
		playerBody.GetComponent<Renderer> ().material = initMat;
		turretBody.GetComponent<Renderer> ().material = shipMaterial [0];
		turretGun.GetComponent<Renderer> ().material = shipMaterial [0];
		yield return new WaitForSeconds(0.3f);
		if (shieldCharge < 5)
		{
			StartCoroutine(BlinkRed());
		}
	}
	#endregion
}
