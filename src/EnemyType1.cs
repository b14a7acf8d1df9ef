/*
 * Drives one pooled enemy ship. Each physics step it turns toward the player, flies to a spawn
 * point and then closes in on the player, fires at random once its shot cooldown allows, and runs
 * timers that shrink the score it is worth. Trigger hits from player bullets, the player or
 * asteroids all go through takeDamage, which either flashes the hurt materials or starts
 * DisableShip. DisableShip pays out the score, may drop one powerup from the shared PowerupParent,
 * rolls a new spawn point, restores health and speed, and deactivates the ship so it can be
 * enabled again. Initialize must run first, because it fills every scene reference and material
 * array the rest uses.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Derived enemies replace movement, timers and the per-step loop, but reuse the damage, death,
/// freeze and flash handling here.
/// </summary>
public class EnemyType1 : MonoBehaviour
{
    //Ship materials
    [Header("Ship materials")] public GameObject shipModel;
    /// <summary>
    /// Holds the renderer's own materials, one slot per material; it is put back after hurt
    /// flashes, freezes and death.
    /// </summary>
    protected Material[] arrayOfMats;
    /// <summary>
    /// Same length as arrayOfMats with every slot set to hurtMaterial, so the whole ship changes at
    /// once; arrayOfFrozen does the same with frozenMat.
    /// </summary>
    protected Material[] arrayOfHurt;
    protected Material[] arrayOfFrozen;


    //Adjustables
    [Header("Is the enemy in battle mode?")]
    public bool battleMode = true;

    public bool canShoot = true;
    /// <summary>
    /// Becomes true when the ship first reaches its spawn point (EnemyType3 sets it when it picks
    /// an edge), and false again on death.
    /// </summary>
    public bool ready = false;

    [Header("How long it takes to aim for the player")] [Range(1, 5)]
    public float turningTime = 2;

    [Header("How often the enemy can fire")] [Range(1, 100)]
    public int shotFrequency = 50;

    [Header("How far away the player must be for to fire")] [Range(1, 10)]
    public int shotProximity = 30;

    [Header("Minimum wait after firing a bullet")] [Range(0.1f, 3)]
    public float shotFrequencyWait = 1.5f;


    [Header("Movement settings")] [Range(0, 10)]
    public float movementSpeed = 0.2f;

    /// <summary>
    /// Saved in Initialize; freezing and death put movementSpeed back to this value, as initHealth
    /// does for health.
    /// </summary>
    protected float initSpeed;

    [Header("Frozen settings")] [Range(5, 15)]
    public float frozenTime = 10;

    public bool isFrozen = false;


    [Header("Health settings")] [Range(1, 50)]
    public float health = 5;

    protected float initHealth;


    //References
    [Header("Particle systems")] public ParticleSystem exploder;
    protected Transform target;
    protected CharacterController controller;
    protected PlayerControls playerControlScript;
    protected PlayBulletHitSound bulletSFX;
    protected GameManager gameManager;

    /// <summary>
    /// Copied from GameManager in Initialize; while true, killed ships drop no powerups.
    /// </summary>
    protected bool isTutorial = false;
    
    [Header("Indicator ID")] public int ID;
    [Header("How many points this enemey is worth")] public int scoreValue;

    /// <summary>
    /// The score paid out at death: it starts at scoreValue, decays in Timers and is reset to
    /// scoreValue after each death.
    /// </summary>
    public float currentScoreValue;
    public ScoreManager scoreManager;
    public GameObject scoreText;

    public EnemyIndicator enemyIndicatorManager;


    protected virtual void Awake()
    {
        // Awake runs before OnEnable, so the indicator manager is already set when OnEnable
        // registers this ship.
        enemyIndicatorManager = GameObject.Find("Indicators").GetComponent<EnemyIndicator>();
        
    }

    protected virtual void Start()
    {
        Initialize();
        currentScoreValue = scoreValue;
    }

    /// <summary>
    /// Looks every scene object up by name, so each named object must exist. It also saves the
    /// starting health and speed and builds the three material arrays that the flash, freeze and
    /// death code swap onto the renderer.
    /// </summary>
    protected void Initialize()
    {
        target = GameObject.Find("Player").GetComponent<Transform>();
        playerControlScript = target.gameObject.GetComponent<PlayerControls>();
        controller = GetComponent<CharacterController>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        isTutorial = gameManager.isTutorial;

        scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();

        topEdgeCollider = GameObject.Find("Top").GetComponent<Transform>();
        bottomEdgeCollider = GameObject.Find("Bottom").GetComponent<Transform>();
        leftEdgeCollider = GameObject.Find("Left").GetComponent<Transform>();
        rightEdgeCollider = GameObject.Find("Right").GetComponent<Transform>();

        initHealth = health;
        initSpeed = movementSpeed;
        // Shooting stays off until MoveAI sees the ship arrive at its spawn point.
        canShoot = false;

        powerupParent = GameObject.Find("PowerupParent").transform;
        weaponBoost = powerupParent.Find("WeaponBoost").gameObject;
        scoreMultiplier = powerupParent.Find("ScoreMultiplier").gameObject;
        damageMultiplier = powerupParent.Find("DamageMultiplier").gameObject;
        extraHealth = powerupParent.Find("ExtraHealth").gameObject;
        armour = powerupParent.Find("Armour").gameObject;

        //Sets the array lengths;
        arrayOfMats = new Material[shipModel.GetComponent<Renderer>().materials.Length];
        arrayOfHurt = new Material[shipModel.GetComponent<Renderer>().materials.Length];
        arrayOfFrozen = new Material[shipModel.GetComponent<Renderer>().materials.Length];

        //Fills up the lists with all the materials needed
        for (int i = 0; i < arrayOfMats.Length; i++)
        {
            arrayOfMats[i] = shipModel.GetComponent<Renderer>().materials[i];
            arrayOfHurt[i] = hurtMaterial;
            arrayOfFrozen[i] = frozenMat;
        }

        bulletSFX = GameObject.Find("BulletHitSound").GetComponent<PlayBulletHitSound>();
    }


    protected virtual void TargetPlayer()
    {
        // Turns only when more than one unit from the player and not frozen, with -Z as the up
        // vector.
        if (target)
            if ((target.transform.position - controller.transform.position).magnitude > 1 && !isFrozen)
            {
                controller.transform.LookAt(target.transform.position, new Vector3(0, 0, -1));
            }
    }

    protected GameObject weaponBoost, scoreMultiplier, damageMultiplier, extraHealth, armour;
    protected Transform powerupParent;


    protected virtual void ShootPlayer()
    {
        // Example: shotFrequency 50 gives a roll of 0 to 49, so about one physics step in 50 fires
        // while canShoot is true and the player is farther than shotProximity.
        int shipRando = Random.Range(0, shotFrequency);

        if (shipRando == 0 && canShoot)
            if ((target.transform.position - transform.position).magnitude > shotProximity)
            {
                GetComponent<FireBulletEnemy>().Fire();
                // Arms the cooldown; FixedUpdate skips ShootPlayer until Timers counts it back to
                // zero.
                shotTimer = shotFrequencyWait;
            }
    }

    protected bool centered = false;
    protected bool collided = false;
    protected bool isColliding = false;

    protected virtual void MoveAI()
    {
        // The spawn point is (initX, initY) at the player's depth; coming within 2 units of it,
        // while not frozen, turns on shooting and switches to chasing.
        if (Vector3.Magnitude(new Vector3(initX, initY, target.transform.position.z) - controller.transform.position) <
            2 && !isFrozen)
        {
            centered = true;
            canShoot = true;
            ready = true;
        }

        // Both branches normalize the direction, so each step is movementSpeed times deltaTime,
        // and three times that before arrival, whatever the distance.
        if (centered)
            controller.Move(Vector3.Normalize(target.transform.position - controller.transform.position) *
                            Time.deltaTime * movementSpeed);
        else
            controller.Move(
                Vector3.Normalize(new Vector3(initX, initY, target.transform.position.z) - controller.transform.position) *
                Time.deltaTime * movementSpeed * 3);

        // Adds a further step along the controller's current Z velocity.
        controller.Move(new Vector3(0, 0, controller.velocity.z) * Time.deltaTime * movementSpeed);
    }


    /// <summary>
    /// These stay zero until DisableShip first rolls a point at least 2 units inside the edge
    /// colliders.
    /// </summary>
    protected float initX;
    protected float initY;

    protected Transform topEdgeCollider;
    protected Transform bottomEdgeCollider;
    protected Transform leftEdgeCollider;
    protected Transform rightEdgeCollider;


    protected float shotTimer = 0;
    protected float scoreTimer = 0;
    public float lifeTimer = 0;

    protected virtual void Timers()
    {
        if (shotTimer > 0)
            shotTimer -= Time.deltaTime;

        scoreTimer += Time.deltaTime;
        
        lifeTimer += Time.deltaTime;
        
        // scoreValue is an int, so the threshold uses integer division. With scoreValue 100 the
        // threshold is 50, and the value drops 5% every 5 s: 100, 95, 90.25 and so on. The
        // fourteenth cut leaves about 48.8, which is below 50, so the decay stops after about 70
        // s.
        if (currentScoreValue >= scoreValue / 2)
        {
            if (scoreTimer >= 5)
            {
                currentScoreValue *= 0.95f;

                scoreTimer = 0;
            }
        }
    }

    /// <summary>
    /// Example: 5 health and 4 damage leave exactly 1, which neither flashes nor kills; any result
    /// below 1 starts DisableShip.
    /// </summary>
    public virtual void takeDamage(float damage)
    {
        health -= damage;

        if (health > 1)
            StartCoroutine("FlashWhenHit");

        if (health < 1)
        {
            StartCoroutine("DisableShip");
        }
    }

    /// <summary>
    /// Yielding a plain value waits one frame, so this spreads the reset over several frames, and
    /// the ship stays active until the last step. The payout is multiplied by the combo multiplier
    /// before it is added to the score.
    /// </summary>
    protected virtual IEnumerator DisableShip()
    {
        currentScoreValue = currentScoreValue * scoreManager.comboMulti;
        
        scoreManager.EnemyKilled();

        scoreManager.score += currentScoreValue;

        ScoreText();

        scoreManager.LifeTimerAdd(lifeTimer);

        //Powerup Generators!
        if (Random.Range(1, (target.GetComponent<PlayerShield>().maxShield - NewWave.arrayOfEnemies.Count) / 5) == 1 && !isTutorial)
        {
            // The int overload excludes the maximum, so this picks one of five powerups; if the
            // chosen one is already active, it is left where it is and nothing drops.
            switch (Random.Range(1, 6))
            {
                case 1:
                    if (!weaponBoost.activeSelf)
                    {
                        weaponBoost.SetActive(true);
                        weaponBoost.transform.position = transform.position;
                    }

                    break;
                case 2:
                    if (!scoreMultiplier.activeSelf)
                    {
                        scoreMultiplier.SetActive(true);
                        scoreMultiplier.transform.position = transform.position;
                    }

                    break;
                case 3:
                    if (!damageMultiplier.activeSelf)
                    {
                        damageMultiplier.SetActive(true);
                        damageMultiplier.transform.position = transform.position;
                    }

                    break;
                case 4:
                    if (!extraHealth.activeSelf)
                    {
                        extraHealth.SetActive(true);
                        extraHealth.transform.position = transform.position;
                    }

                    break;
                case 5:
                    if (!armour.activeSelf)
                    {
                        armour.SetActive(true);
                        armour.transform.position = transform.position;
                    }

                    break;
            }
        }

        // Removes this ship's indicator, rolls its next spawn point and restores its stats, so the
        // pooled ship starts fresh when it is enabled again.
        enemyIndicatorManager.RemoveIndicator(ID);
        initX = Random.Range(leftEdgeCollider.position.x + 2, rightEdgeCollider.position.x - 2);
        initY = Random.Range(bottomEdgeCollider.position.y + 2, topEdgeCollider.position.y - 2);
        movementSpeed = initSpeed;
        lifeTimer = 0;
        health = initHealth;
        yield return health;

        centered = false;
        yield return centered;

        canShoot = false;
        yield return canShoot;
        ready = false;
        isColliding = false;
        currentScoreValue = scoreValue;

        // Plays the death effect and puts the original materials back before deactivating;
        // OnEnable later clears isFrozen and registers a new indicator.
        GetComponent<FireParticleEnemy>().Fire();
        shipModel.GetComponent<Renderer>().materials = arrayOfMats;
        gameObject.SetActive(false);
    }

    protected virtual void OnEnable()
    {
        isFrozen = false;
        enemyIndicatorManager.CreateIndicator(transform);
    }

    /// <summary>
    /// Shows the hurt materials for 0.05 s, then switches to the frozen or normal set, whichever
    /// matches isFrozen at that moment.
    /// </summary>
    protected virtual IEnumerator FlashWhenHit()
    {
        shipModel.GetComponent<Renderer>().materials = arrayOfHurt;
        yield return new WaitForSeconds(0.05f);

        if (!isFrozen)
            shipModel.GetComponent<Renderer>().materials = arrayOfMats;
        else
            shipModel.GetComponent<Renderer>().materials = arrayOfFrozen;

        yield return shipModel;
    }


    //Materials :D
    [Header("Material reference")] public Material frozenMat;
    public Material hurtMaterial;

    private void OnTriggerEnter(Collider col)
    {
        EnterTrigger(col);
    }

    /// <summary>
    /// Bullet types are told apart by the instance name Unity gives a spawned prefab clone, so
    /// renaming a bullet prefab changes which branch runs.
    /// </summary>
    protected void EnterTrigger(Collider col)
    {
        if (col.gameObject.tag == "playerBullet")
        {
            if (col.gameObject.name == "BulletYellowParticle(Clone)")
            {
                if (playerControlScript.powerDamage)
                    takeDamage(playerControlScript.blasterDamage * playerControlScript.damageMultiplier);
                else
                    takeDamage(playerControlScript.blasterDamage);
                col.GetComponent<DestroyBullet>().DestroyFromAnotherScript();
                bulletSFX.PlaySound();
            }
            else if (col.gameObject.name == "BulletBlueParticle(Clone)")
            {
                //Increase blue bullets damage fall-off
                if (playerControlScript.powerDamage)
                {
                    // Each enemy hit subtracts the bullet's current falloff and then raises it by
                    // 2, so a blue shot that passes on deals 2 less to each later enemy it
                    // touches.
                    takeDamage(playerControlScript.gaussDamage * playerControlScript.damageMultiplier -
                               col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff);
                }
                else
                    takeDamage(playerControlScript.gaussDamage -
                               col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff);

                col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff += 2;

                bulletSFX.PlaySound();
            }
            else if (col.gameObject.name == "BulletFreeze(Clone)")
            {
                // Slowdowns compound: for example, speed 0.5 with freezePower 0.5 becomes 0.25,
                // which is below the 0.3 freeze threshold.
                movementSpeed *= playerControlScript.freezePower;
                // A hit that kills the ship neither freezes nor kills it again: dying has already
                // reset its speed and health for reuse.
                bool killed = health - playerControlScript.freezeDamage < 1;
                takeDamage(playerControlScript.freezeDamage);

                if (movementSpeed < 0.3f && !killed)
                {
                    // With powerWeapon, crossing the threshold kills the ship instead of freezing
                    // it.
                    if (!playerControlScript.powerWeapon)
                    {
                        if (!isFrozen)
                            StartCoroutine(Frozen());
                    }
                    else
                        takeDamage(500);
                }
            }
        }
        else if (col.gameObject.tag == "Player")
        {
            takeDamage(5);
        }
        else if (col.gameObject.tag == "asteroid" && !isColliding)
        {
            // isColliding blocks further asteroid damage until Trigger clears it one second later.
            isColliding = true;
            takeDamage(30);
            StartCoroutine(Trigger());
        }
    }

    public virtual IEnumerator Trigger()
    {
        yield return new WaitForSeconds(1);
        isColliding = false;
    }

    /// <summary>
    /// Stops movement and shooting for frozenTime, then restores initSpeed, which also clears any
    /// earlier slowdowns from freeze bullets.
    /// </summary>
    protected virtual IEnumerator Frozen()
    {
        movementSpeed = 0;

        canShoot = false;
        shipModel.GetComponent<Renderer>().materials = arrayOfFrozen;

        isFrozen = true;

        yield return new WaitForSeconds(frozenTime);
        movementSpeed = initSpeed;

        canShoot = true;
        shipModel.GetComponent<Renderer>().materials = arrayOfMats;

        isFrozen = false;
    }

    /// <summary>
    /// battleMode gates targeting, movement and firing; the timers keep running outside battle
    /// mode.
    /// </summary>
    protected virtual void FixedUpdate()
    {
        if (battleMode)
        {
            TargetPlayer();
            MoveAI();

            if (canShoot)
            {
                if (shotTimer <= 0)
                    ShootPlayer();
            }
        }

        Timers();
    }

    
    /// <summary>
    /// Spawns a score popup at the ship showing the value just paid out.
    /// </summary>
    protected virtual void ScoreText()
    {
        GameObject tempui = Instantiate(scoreText) as GameObject;
        tempui.GetComponent<ScoreText>().SetUpScore(transform, currentScoreValue);
    }
}
