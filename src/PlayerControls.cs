using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using UnityEngine.UI;

/// <summary>
/// Reads the CnControls joysticks each physics step to move, dash, aim and fire the chosen weapon.
/// It also runs timed power-ups, cooldown timers and collision bounce.
/// </summary>
public class PlayerControls : MonoBehaviour
{
    //Ship
    [Header("Player components")]
    public GameObject playerBody;
    public GameObject turretBody;
    public GameObject turretGun;
    
    public GameObject thePlayer; //Holds the Rigidbody, shoudl maybe be renamed

    //Particle System
    public ParticleSystem muzzleParticle;
    public ParticleSystem laserParticleStart;
    public ParticleSystem laserParticleEnd;
    public ParticleSystem freezeParticle;
    public ParticleSystem shieldParticle;
    public ParticleSystem healthParticle;
    public ParticleSystem dashParticle;
    //Position of the instantiated bullets
    public Transform muzzlePos;

    //Sound
    public AudioSource dashAudioSource;
    public AudioSource moveAudioSource;
    public AudioSource weaponAudioSource;
    public AudioClip laserSound;
    public AudioClip freezeSound;
    public AudioClip freezeEnd;

    //Script references
    private NewWave newWaveScript;
    private GameManager gameManager;

    //Joysticks
    private Transform shootingJoystick;
    private Image shootFillMeter; //The Image belonging to background of the meter
    private bool isShooting;
    private Vector3 movementShoot;
    private Vector3 movementMove;

    //Reticule
    [ReadOnly] public Transform reticule; //The x and y pos of the arrow
    private RaycastHit hit; //Hit infomation - used to detect collider that has been hit
    private RaycastHit visHit;

    private LineRenderer lineRend;
    private Vector3 lineStart;
    private Vector3 lineEnd;

    //Power-Up Timers
    private bool powerActive;
    private Image powerScoreImage;
    private Image powerWeaponImage;
    private Image powerDamageImage;
    private bool powerScore;
    public bool powerDamage;
    public bool powerWeapon;
    private Dictionary<string, int> powerPickups = new Dictionary<string, int>(); //How many pickups of each power are still timing

    //Boss scripts, used for damage calculation
    private MiniBoss1 miniBossScript;
    private Boss bossScript;
    private BossBlaster blasterScript;
    private BossBeam beamScript;
    private BossMissileLauncher missileScript;

    private SimpleJoystick joystickScript;

    //Asteroids
    private Astroid asteroidScript;

    #region Public Variables
    [Header("Are controls enabled?")]
    public bool controlsEnabled = true;
    public bool dashingEnabled = true;

    [Header("Settings"), Range(1, 100)]
    public float movementSpeed = 1f; //Speed the player moves at
    [Range(0, 0.5f)]
    public float shotInterval = 0.1f;
    [Range(0, 10f)]
    public float gaussInterval = 7f;
    [Range(1, 30f)]
    public float dipFactor = 15f; //How much the player ship dips on directional input

    //Weapons
    public float shotTimer = 0;
    private float gaussTimer = 0;

    [Header("Dash"),Range(1, 10)]
    public float dashSens = 5; //Gyroscope sensistivity - used while dashing
    [Range(50f, 150)]
    public float dashPower = 100;
    [Range(1, 5)]
    public float dashDistance = 3;
    [Range(0, 5)]
    public float dashTimer = 1f;

    public bool dashActive = false;

    [Header("Weapons"), Range(1, 10)]
    public float blasterDamage = 1;
    [Range(1, 10)]
    public float gaussDamage = 5;
    [Range(0, 0.1f)]
    public float laserGain = 0.001f;
    [Range(1, 10)]
    public float maxLaserDamage = 5;
    [Range(0, 1)]
    public float minLaserDamage = 0.1f;
    [Range(0, 0.5f)]
    public float freezeDamage = 0.02f;
    [Range(0, 1)]
    public float freezePower = 0.98f;

    private int weaponType = 1; //Used to switch between two guns
    private float textureOffset = 0;
    private float laserDamage = 0;
    private bool laserActive = false;

    [Header("Power-ups"), Range(1, 60)]
    public int powerTime = 20; //How many seconds the power-up lasts
    [Range(1, 10)]
    public float scoreMultiplier = 2f;
    [Range(1, 10)]
    public float damageMultiplier = 2f;
    [Range(1, 50)]
    public int extraHealth = 25;

    #endregion

    /// <summary>
    /// Scene objects are found by name, so renaming "GameManager", "JoystickShoot",
    /// "PlayerReticule" or the power-up images breaks startup.
    /// </summary>
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        newWaveScript = gameManager.GetComponent<NewWave>();

        shootingJoystick = GameObject.Find("JoystickShoot").GetComponent<Transform>();
        reticule = GameObject.Find("PlayerReticule").GetComponent<Transform>(); //Set the reticule object to the arrow
        
        miniBossScript = gameManager.GetComponent<NewWave>().miniBoss1.GetComponent<MiniBoss1>();
        bossScript = gameManager.GetComponent<NewWave>().boss.GetComponent<Boss>();
        blasterScript = bossScript.gameObject.GetComponentInChildren<BossBlaster>();
        beamScript = bossScript.gameObject.GetComponentInChildren<BossBeam>();
        missileScript = bossScript.gameObject.GetComponentInChildren<BossMissileLauncher>();

        joystickScript = shootingJoystick.GetComponent<SimpleJoystick>();
        //Asteroid
        if (GameObject.Find("Asteroid1") != null)
            asteroidScript = GameObject.Find("Asteroid1").GetComponent<Astroid>();
        
        moveAudioSource.volume = 5f;
        moveAudioSource.pitch = 1.05f;
        dashAudioSource.volume = 0.6f;
        dashAudioSource.pitch = 1.05f;
        weaponAudioSource.volume = 0.6f;
        weaponAudioSource.pitch = 1.05f;

        lineStart = muzzlePos.position;
        lineEnd = reticule.position;
        lineRend = GetComponent<LineRenderer>();

        Input.gyro.enabled = true; //Enables the gyroscope for dashing mechanic, WARNING it has been noted that the gyroscope can cause serious battery drain on some phones

        dashParticle.Stop();

        if (PlayerPrefs.HasKey("shipSelected"))
        {
            // A stored "shipSelected" value picks the weapon: 1 blaster, 2 laser, 3 gauss, 4
            // freeze. Any other value fires nothing.
            weaponType = PlayerPrefs.GetInt("shipSelected");
        }
        else
            weaponType = 1;

        if(weaponType == 4)
        {
            // The freeze weapon starts with its looping-sound clip so that the first shot has a
            // sound.
            weaponAudioSource.clip = freezeSound;
            weaponAudioSource.loop = false;
        }


        //Power-Ups
        powerScoreImage = GameObject.Find("PowerScore").GetComponent<Image>();
        powerWeaponImage = GameObject.Find("PowerWeapon").GetComponent<Image>();
        powerDamageImage = GameObject.Find("PowerDamage").GetComponent<Image>();

        //Sets the extra health particle upwards
        healthParticle.transform.Rotate(-90, 0, 0);
    }

    #region Keyboard/Mouse Input

    private void GetJoystickInput()
    {
        movementMove = new Vector3(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"), 0);
        movementShoot = new Vector3(CnInputManager.GetAxis("AimHorizontal"), CnInputManager.GetAxis("AimVertical"), 0);
    }

    public void SetSelectedWeapon(int weaponID)
    {
        weaponType = weaponID;
    }

    private void JoystickMove() //This is used while the player isn't shooting
    {
        if (movementMove.sqrMagnitude > 0.001f)
        {
            // Engine pitch follows speed. Example: velocity 5 gives a pitch of 1.0.
            moveAudioSource.pitch = thePlayer.GetComponent<Rigidbody>().velocity.magnitude / 10 + 0.5f;

            if (!moveAudioSource.isPlaying)
                moveAudioSource.Play();

                

            thePlayer.GetComponent<Rigidbody>().AddForce(movementMove.x * movementSpeed, movementMove.y * movementSpeed, 0, ForceMode.Impulse);

            //Rotates the body of the player ship in the beggining while the player is moving, sort of like a dip while moving forwards and backwards like a test flight
            playerBody.transform.rotation = Quaternion.Euler(new Vector3(CnInputManager.GetAxis("Vertical") * dipFactor + 90, 0, -CnInputManager.GetAxis("Horizontal") * dipFactor));
        }
        else
        {
            if (moveAudioSource.isPlaying)
                moveAudioSource.Stop();
        }
    }

    //The dashing mechanic - if the player swipes to the left or right while the dashTimer is on cooldown the player quickly dashes in the desired direction
    private void DashMove()
    {
        // dashTimer climbs back to 1 in Timers(). Until it gets there, dashActive stays true and
        // no new dash can start.
        if(dashTimer >= 1)
        {
            if(dashActive)
            {
                dashParticle.Stop();
            }
            dashActive = false;
            //If F gets pressed the player also dashes - this is used for testing
            if (Input.gyro.rotationRate.x < -dashSens || Input.gyro.rotationRate.x > dashSens || Input.GetKeyDown(KeyCode.F))
            {
                // With no movement input this vector is zero, and normalizing it gives zero, so
                // the dash adds no force.
                Vector3 dashForce = new Vector3(movementMove.x, movementMove.y, 0); //We don't want the player to have z-pos
                // The loop adds the impulse ceil(dashDistance) times. Example: dashDistance 3 and
                // dashPower 100 give an impulse of 300.
                for (int i = 0; i < dashDistance; i++) //Increasing the dashDistance will make the player DASH multiple times in the x and y direction, I think this makes it more interesting
                {
                    thePlayer.GetComponent<Rigidbody>().AddForce(Vector3.Normalize(dashForce) * dashPower, ForceMode.Impulse); //This nirmalizes the vector to a lower number as to not make the player reach the speed of light Mr. Spock
                }
                dashTimer = 0;
                dashParticle.Play();
                dashAudioSource.Play();
            }
        }
    }

    //The shooting mechanic - when the player moves the JoystickShoot the player shoots towards the direction of that joystick
    private void JoystickShoot()
    {
        //When the shooting joystick is being moved and when the shot timer is 1 the player fires a projectile
        if (movementShoot.sqrMagnitude > 0.001f && !newWaveScript.switchingWave)
        {
            if (!isShooting)
            {
                reticule.gameObject.SetActive(true);

                // Dividing the joystick offset by 18 maps stick pixels into world units around the
                // ship.
                reticule.position = new Vector3(transform.position.x + joystickScript.difference.x / 18, turretBody.transform.position.y + joystickScript.difference.y / 18 , turretBody.transform.position.z); //The reticule starts from the origin of the player ship instead
                isShooting = true;
            }
            
            //Looks at the ReticuleShoot direction for clarity
            turretBody.transform.LookAt(reticule.position, new Vector3(0f, 0f, 1f));
            // LookAt aims the turret's Z axis at the reticule. This 90 degree turn lines the gun
            // model up with that direction.
            turretBody.transform.Rotate(90, 0, 0); //Rotating the body of the ship because otherwise the ship identifies its right vector as its Z vector

            reticule.position = Vector3.Lerp(reticule.position, new Vector3(transform.position.x + joystickScript.difference.x / 18, turretBody.transform.position.y + joystickScript.difference.y / 18, turretBody.transform.position.z), 0.4f);

            //Single shot
            if (weaponType == 1)
            {
                if (shotTimer >= 1)
                {
                    if(!powerWeapon)
                    {
                        turretGun.GetComponent<FireBulletPlayer>().Fire();
                    }
                    else
                    {
                        // The three rotations of -20, +40 and -20 fire at -20, +20 and 0 degrees
                        // and leave the gun at its first angle.
                        for (int i = 0; i < 3; i++)
                        {
                            if (i == 0)
                                turretGun.transform.Rotate(0, 0, -20);
                            else if (i == 1)
                                turretGun.transform.Rotate(0, 0, 40);
                            else if (i == 2)
                                turretGun.transform.Rotate(0, 0, -20);

                            turretGun.GetComponent<FireBulletPlayer>().Fire();
                        }
                    }

                    // The negative reset adds a delay. At 7 per second, a shotInterval of 0.1
                    // means (1+0.1)/7, or about 0.157 s, between shots.
                    shotTimer = -shotInterval; //It is always less than the new shootingTimer it removes the shotInterval from it, thus making it more responsive

                    muzzleParticle.Emit(1);

                    if (gameManager.vibrationEnabled)
                        VibrationManager.Vibrate(10); //This is set to the haptic world haptic feedback type. It has to be 10 and not lower because 10 is the lowest that is felt. 20 or 30 the lowest that is registered but not felt in some cases.
                }
            }

            //Laser
            else if (weaponType == 2)
            {
                if (!laserActive)
                {
                    lineRend.enabled = true;
                    laserActive = true;
                    weaponAudioSource.Play();
                }
                // Only layers 14 and 15 are tested, so the ray passes through the player's own
                // colliders.
                int layerMask = (1 << 14) | (1 << 15); //Need to set this layerMask so that the raycast doesn't hit the player
                lineStart = muzzlePos.position;
                lineRend.SetPosition(0, lineStart); //Sets the start of the line at the tip of the muzzle
                // lineEnd comes from the previous step's hit result, so the beam end lags by one
                // physics step.
                lineRend.SetPosition(1, lineEnd); //Sets the end of the line at the crossHair

                textureOffset -= Time.deltaTime * 2;
                // Wrapping the offset keeps the float small, and the texture repeats, so the look
                // does not change.
                if (textureOffset < -10)
                    textureOffset += 10;

                // Index 1 means the LineRenderer needs at least two shared materials.
                lineRend.sharedMaterials[1].SetTextureOffset("_MainTex", new Vector2(textureOffset, 0)); //Giving it a teleport effect by shifting its texture to the right - creates a cool effect that makes the ship feel alive

                laserParticleStart.Emit(1);

                laserParticleEnd.transform.position = lineEnd;
                laserParticleEnd.Emit(1);

                if (Physics.Linecast(lineStart, lineEnd, out hit, layerMask)) //If the laser is hitting a collider within the layermask
                {
                    if (laserDamage < maxLaserDamage)
                        laserDamage += laserGain;

                    //This sets the end point of the line to the new hit collider
                    if (powerWeapon)
                    {
                        // While the weapon boost is on, the beam snaps to the target's centre
                        // instead of the surface point.
                        lineEnd = hit.collider.gameObject.transform.position;
                        lineRend.SetPosition(1, lineEnd);

                        laserParticleEnd.transform.position = lineEnd;

                        if (gameManager.vibrationEnabled)
                            VibrationManager.Vibrate(10);
                    }
                    else if(Physics.Raycast(muzzlePos.position, reticule.position - muzzlePos.position, out visHit, 500f, layerMask)) //This confirms that the SQUARE 3D REFLETHILE is hitting the object and not just close to it
                    {
                        lineEnd = visHit.point;
                        lineRend.SetPosition(1, visHit.point);

                        laserParticleEnd.transform.position = visHit.point;

                        if (gameManager.vibrationEnabled)
                            VibrationManager.Vibrate(10);
                    }
                    else
                        lineEnd = reticule.position;

                    //Reduces the health of the hit enemy

                    //Boss
                    if (hit.collider.name == "MiniBoss1")
                    {
                        miniBossScript.takeDamage(laserDamage);
                    }
                    //Enemy Type 1
                    else if (hit.collider.gameObject.tag == "Enemy")
                    {
                        hit.collider.gameObject.GetComponentInParent<EnemyType1>().takeDamage(laserDamage);
                    }
                    //Bosss Blaster
                    else if (hit.collider.tag == "BossBlaster")
                    {
                        bossScript.takeDamage(laserDamage * 3, 1);
                    }
                    //Boss Beam
                    else if (hit.collider.tag == "BossBeam")
                    {
                        bossScript.takeDamage(laserDamage * 3, 2);
                    }
                    //Boss Missile Launcher
                    else if (hit.collider.tag == "BossMissileLauncher")
                    {
                        bossScript.takeDamage(laserDamage * 3, 3);
                    }
                    //Boss Core
                    else if (hit.collider.tag == "Boss")
                    {
                        bossScript.takeDamage(laserDamage * 3);
                    }
                    //Asteroid
                    else if (hit.collider.tag == "asteroid")
                    {
                        hit.collider.gameObject.GetComponentInParent<Astroid>().takeDamage(laserDamage);
                    }
                    //Boss Missile
                    else if (hit.collider.gameObject.tag == "Missile")
                    {
                        hit.collider.gameObject.GetComponentInParent<BossMissile>().takeDamage(laserDamage);
                    }
                }
                else
                {
                    lineEnd = reticule.position;

                    if (laserDamage > minLaserDamage)
                        laserDamage -= laserGain;      
                }
            }

            //Gauss
            else if (weaponType == 3)
            {
                if (gaussTimer >= 1)
                {
                    if (!powerWeapon)
                    {
                        turretGun.GetComponent<FireGaussPlayer>().Fire();
                    }
                    else
                    {
                        // The boosted gauss fires three rounds 0.07 s apart in a coroutine, so
                        // they keep going after the trigger is released.
                        StartCoroutine(GaussPower());
                    }

                    // The gauss cooldown is longer. Example: gaussInterval 7 gives (1+7)/7, or
                    // about 1.14 s.
                    gaussTimer = -gaussInterval;

                    muzzleParticle.Emit(1);

                    if (gameManager.vibrationEnabled)
                        VibrationManager.Vibrate(50); //This is set to the haptic world haptic feedback type. It has to be 50 because the guass gun represents a strong force
                }
            }

            //Freeze
            else if(weaponType == 4)
            {
                //The particle is a font - emits small lines that look like snow - if the player is shooting while the freeze particle is not playing the particle will start playing
                if(!freezeParticle.isEmitting)
                    freezeParticle.Play();

                // The freeze weapon fires a pooled shot every physics step while aiming and has no
                // cooldown.
                turretGun.GetComponent<FireFreezePlayer>().Fire();

                if (gameManager.vibrationEnabled)
                    VibrationManager.Vibrate(10);

                // If the end-of-freeze sound is still set when firing starts again, playing or
                // not, it is replaced by the looping freeze sound.
                if (weaponAudioSource.clip.name == "FreezeEndSound")
                {
                    weaponAudioSource.Stop();
                    weaponAudioSource.clip = freezeSound;
                    weaponAudioSource.loop = true;
                    weaponAudioSource.Play();
                }
                else if(!weaponAudioSource.isPlaying)
                    weaponAudioSource.Play();
            }
        }
        //If nothing is being shot, the shooting reticule is set false
        else
        {
            if (isShooting)
            {
                reticule.gameObject.SetActive(false);
                isShooting = false;
            }
            if(laserActive)
            {
                lineRend.enabled = false;
                laserActive = false;
                weaponAudioSource.Stop();
            }
            
            // This turns the line off on every idle step, not only when the laser was just active.
            lineRend.enabled = false;

            if(freezeParticle.isEmitting)
            {
                freezeParticle.Stop();
                weaponAudioSource.Stop();
                // The one-shot end sound plays only when freezing was emitting, that is, once
                // after release.
                weaponAudioSource.clip = freezeEnd;
                weaponAudioSource.loop = false;
                weaponAudioSource.Play();
            }

            if(laserParticleStart.isEmitting || laserParticleEnd.isEmitting)
            {
                laserParticleStart.Stop();
                laserParticleEnd.Stop();
            }
        }
    }

    //If the joystickShoot is being held out this circle, the background bar starts blue, fills up and gets lighter blue when shooot is ready
    private void ShootMeter()
    {
        // The fill uses shotTimer, so it shows empty while the timer is below zero after a shot.
        shootFillMeter.fillAmount = shotTimer;
        if (shootFillMeter.fillAmount >= 1) shootFillMeter.color = new Color(0.1f, 0.5f, 1f, 0.4f);
        else if (shootFillMeter.fillAmount < 1) shootFillMeter.color = new Color(0.1f, 0.25f, 1f, 0.4f);
    }

    //All of the following is using Time.deltaTime which is the time between frames, so a lower framerate does not change the timers.
    private void Timers()
    {
        // This runs in Update with deltaTime, while firing checks it in FixedUpdate. The recovery
        // rate is 7 per second for shots and gauss, and 1.5 for the dash, about 0.67 s.
        if (shotTimer < 1) shotTimer += Time.deltaTime * 7; //Timer resets   
        if (dashTimer < 1)
        {
            dashTimer += Time.deltaTime * 1.5f;
            dashActive = true;
        }

        if (gaussTimer < 1) gaussTimer += Time.deltaTime * 7; //Timer resets         
    }

    //This applies movement away from the object the player is colliding with, resulting in a bounce effect
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Boss" || col.gameObject.tag == "BossMissileLauncher" || col.gameObject.tag == "BossBeam" || col.gameObject.tag == "BossBlaster" || col.gameObject.tag == "asteroid")
        {
            // The push points away from the other object's centre with a fixed impulse of 50 on
            // every overlapping step.
            thePlayer.GetComponent<Rigidbody>().AddForce(-Vector3.Normalize(col.transform.position - transform.position) * 50, ForceMode.Impulse);
        }
    }
    #endregion

    #region Power-ups

    //If the player is colliding with a power-up the collider should be disabled and the EnablePower IEnumerator is called
    private void OnTriggerEnter(Collider col)
    {
        // The power-up's GameObject name picks the effect, so prefab names must match the switch
        // cases exactly.
        if (col.gameObject.tag == "PowerUp")
        {
            if (col.gameObject.name == "ExtraHealth")
                healthParticle.Play();

            StartCoroutine(EnablePower(col.gameObject.name));
            col.gameObject.SetActive(false);
            // The AudioSource is looked up in the parents, so a pickup without one throws here.
            col.gameObject.GetComponentInParent<AudioSource>().Play(); //The sound effect is stored in the PowerUpManager, above the actual prefab
        }
    }

    //Sets a power-up for as long as the name of the powerUp string is true. Sets it to false after time is up, and the power-up disappears again. Extra health and armour are not reset
    //Powers that can be enabled are score, damage, weapon, extra health and armour
    IEnumerator EnablePower(string powerUp)
    {
        powerPickups[powerUp] = powerPickups.ContainsKey(powerUp) ? powerPickups[powerUp] + 1 : 1;

        //Toggles the necesarry power
        switch (powerUp)
        {
            case "ScoreMultiplier":
                powerScore = true;
                powerScoreImage.fillAmount = 1;
                powerActive = true;

                // The multiplier doubles only when it is not already active, and only the last of
                // overlapping pickups reaches the end case that halves it.
                if(!ScoreManager.current.scorePowerup)
                {
                    ScoreManager.current.scorePowerup = true;
                    ScoreManager.current.comboMulti = ScoreManager.current.comboMulti * 2;
                    ScoreManager.current.UpdateScoreMulti();
                }

                break;
            case "DamageMultiplier":
                powerDamage = true;
                powerDamageImage.fillAmount = 1;
                powerActive = true;
                break;
            case "WeaponBoost":
                powerWeapon = true;
                powerWeaponImage.fillAmount = 1;
                powerActive = true;
                break;
            case "ExtraHealth":
                this.GetComponent<PlayerShield>().maxShield += extraHealth; 
                break;
            case "Armour":
                this.GetComponent<PlayerShield>().armour = true;
                shieldParticle.Play();
                break;
        }

        // Each pickup runs its own timer. A second pickup of the same kind resets the image fill,
        // so the first coroutine's end leaves the effect on for the second one to switch off.
        yield return new WaitForSeconds(powerTime);
        if (--powerPickups[powerUp] > 0)
            yield break;

        //Disables the necesarry power
        switch (powerUp)
        {
            case "ScoreMultiplier":
                powerScore = false;
                powerScoreImage.fillAmount = 0;

                ScoreManager.current.scorePowerup = false;
                ScoreManager.current.comboMulti = ScoreManager.current.comboMulti / 2;
                ScoreManager.current.UpdateScoreMulti();

                break;
            case "DamageMultiplier":
                powerDamage = false;
                powerDamageImage.fillAmount = 0;
                break;
            case "WeaponBoost":
                powerWeapon = false;
                powerWeaponImage.fillAmount = 0;
                break;
        }
    }

    //This method constantly drains the powerTiemr from the necesarry powerFill, emptying the images
    private void DrawPowerTime()
    {
        // Draining 1/powerTime each second empties the bar in powerTime seconds. Example: 20 s
        // drains 0.05 per second.
        if (powerScore)
            powerScoreImage.fillAmount -= (1 / (float)powerTime) * Time.deltaTime;
        if (powerDamage)
            powerDamageImage.fillAmount -= (1 / (float)powerTime) * Time.deltaTime;
        if (powerWeapon)
            powerWeaponImage.fillAmount -= (1 / (float)powerTime) * Time.deltaTime;
    }

    IEnumerator GaussPower()
    {
        for(int i = 0; i < 3; i++)
        {
            turretGun.GetComponent<FireGaussPlayer>().Fire();
            yield return new WaitForSeconds(0.07f);
        }
    }

    #endregion

    /// <summary>
    /// Input, movement and firing run in the physics step because they add Rigidbody forces.
    /// </summary>
    private void FixedUpdate()
    {
        if (controlsEnabled)
        {
            GetJoystickInput();
            JoystickMove();
            JoystickShoot();
            DashMove();
            DrawPowerTime();
        }
    }

    private void Update()
    {
        //This is the forward line relative to the shooting Turret
        Debug.DrawRay(transform.position, ((Quaternion.Euler(90, 90, 0)) * transform.forward), Color.blue);
        
        //Board timers
        Timers();

        // The controls state is copied from GameManager every frame, so setting it here by hand is
        // overwritten.
        controlsEnabled = gameManager.controlsEnabled;

        // Shares the ship's position each frame through GameManager.
        gameManager.currentPlayerPosition = thePlayer.transform.position;

        //Debug - switch between 4 weapons with keyboard (1,2,3,4)
        if (Input.GetKeyDown(KeyCode.Alpha1)) weaponType = 1;
        if (Input.GetKeyDown(KeyCode.Alpha2)) weaponType = 2;
        if (Input.GetKeyDown(KeyCode.Alpha3)) weaponType = 3;
        if (Input.GetKeyDown(KeyCode.Alpha4)) weaponType = 4;
    }
}
