/*
 * Drives a three-phase boss fight in Unity. FixedUpdate aims the weapons at the player while
 * battleMode is set, and MoveAI eases the ship toward an arena edge in battle or toward a planet
 * outside it. Firing and edge changes run as coroutines that restart themselves only while
 * battleMode holds, and MoveAI starts them again each time a battle begins. Hits lower the body
 * health that feeds the NewWave progress bar. Losing half the health or a weapon raises the phase,
 * which lengthens the bursts, and health at or below 1 sets dead and starts an endless explosion
 * loop.
 */
using UnityEngine;
using System.Collections;

public class Boss : MonoBehaviour
{
    /// <summary>
    /// randomSide holds the coin flip in SetMoveTarget. Once ExplodeShip sets dead, every weapon
    /// stops firing and SetMoveTarget stops picking edges; nothing in this class sets it back.
    /// </summary>
    bool randomSide, dead;

    [Header( "Particle systems" )]
    public ParticleSystem exploder, novaExploder, rocketExploder;
    Transform explosionTransform;

    //Variable references
    Transform target;
    PlayerControls playerControlScript;
    /// <summary>
    /// moveTarget is an edge position while in battle; planetPos is where the boss drifts when
    /// battleMode is off.
    /// </summary>
    Vector3 moveTarget, planetPos;
    CharacterController controller;
    GameManager gameManager;
    PlayBulletHitSound bulletSFX;
    AudioSource audioSource;

    //Edge collider transform reference
    Transform topEdgeCollider, bottomEdgeCollider, leftEdgeCollider, rightEdgeCollider;

    [Header( "Material reference" )]
    public Material frozenMat;
    public Material hurtMaterial;

    [Header( "Ship materials" )]
    public GameObject shipModel;
    /// <summary>
    /// These arrays have one slot per renderer material: the originals, plus the same count of
    /// slots all holding hurtMaterial or frozenMat. Assigning one array swaps the look of the whole
    /// ship at once.
    /// </summary>
    Material[] arrayOfMats, arrayOfHurt, arrayOfFrozen;

    [Header( "Weapon reference" )]
    public GameObject blasterWeapon, laserWeapon, missileWeapon;
    BossBeam laserWeaponScript;
    BossBlaster blasterWeaponScript;
    BossMissileLauncher missileWeaponScript;

    //Battle mode
    [ReadOnly]
    public bool battleMode = false;
    /// <summary>
    /// MoveAI sets this on each physics step from the distance to the player, and each firing
    /// coroutine checks it once before a burst.
    /// </summary>
    bool canShoot = true;

    //bosses phase
    [ReadOnly]
    public int phase = 1;
    /// <summary>
    /// This latch makes MoveAI start the move and firing coroutines only on the first battle step.
    /// It is cleared when battle ends, so the next battle restarts them.
    /// </summary>
    bool initialTargeting = false;

    //Adjustable variables
    //Movement
    [Header( "Movement settings" )]
    [Range( 0.0f, 10.0f )]
    public float movementSpeed = 0.2f;
    [Range( 31, 60 )]
    public int maxTimeBetweenMovement = 30;
    [Range( 15, 30 )]
    public int minTimeBetweenMovement = 15;

    //Health
    [Header( "Health settings" )]
    [Range( 100.0f, 1000.0f )]
    public float health = 1000f;
    /// <summary>
    /// A weapon fires only while its own health is above 1 and is disabled once it falls below 1.
    /// </summary>
    public float blasterHealth = 350f, laserHealth = 350f, missileHealth = 350f;
    bool lostWeapon = false;

    //Weapon overall balancing
    [Header( "Weapon balance" )]
    [Range( 5, 15 )]
    public int blasterBurstFreq = 7;
    [Range( 0.1f, 1.0f )]
    public float blasterShotFreq = 0.2f;

    [Range( 10, 30 )]
    public int laserFireFreq = 20;

    [Range( 5, 15 )]
    public int missileBurstFreq = 10;
    [Range( 0.1f, 2.0f )]
    public float missileFireFreq = 0.7f;

    private void Start( )
    {
        // Sizing the arrays to the renderer's material count lets any of them replace the whole
        // set through Renderer.materials.
        arrayOfMats = new Material[shipModel.GetComponent<Renderer>( ).materials.Length];
        arrayOfHurt = new Material[shipModel.GetComponent<Renderer>( ).materials.Length];
        arrayOfFrozen = new Material[shipModel.GetComponent<Renderer>( ).materials.Length];
        bulletSFX = GameObject.Find( "BulletHitSound" ).GetComponent<PlayBulletHitSound>( );

        for( int i = 0; i < arrayOfMats.Length; i++ )
        {
            arrayOfMats[i] = shipModel.GetComponent<Renderer>( ).materials[i];
            arrayOfHurt[i] = hurtMaterial;
            arrayOfFrozen[i] = frozenMat;
        }

        // Initialize sets canShoot to false, so the coroutines started next skip their first
        // volley and repeat only if battleMode is on when their wait ends.
        Initialize( );

        ShootPlayer( );
    }

    private void Initialize( )
    {
        //Initializing variables
        target = GameObject.Find( "Player" ).GetComponent<Transform>( );
        playerControlScript = target.gameObject.GetComponent<PlayerControls>( );
        controller = GetComponent<CharacterController>( );
        gameManager = GameObject.Find( "GameManager" ).GetComponent<GameManager>( );

        //Initializing edge transforms
        topEdgeCollider = GameObject.Find( "Top" ).GetComponent<Transform>( );
        bottomEdgeCollider = GameObject.Find( "Bottom" ).GetComponent<Transform>( );
        leftEdgeCollider = GameObject.Find( "Left" ).GetComponent<Transform>( );
        rightEdgeCollider = GameObject.Find( "Right" ).GetComponent<Transform>( );

        //Initializing weapon scripts
        laserWeaponScript = laserWeapon.GetComponentInParent<BossBeam>( );
        blasterWeaponScript = blasterWeapon.GetComponentInParent<BossBlaster>( );
        missileWeaponScript = missileWeapon.GetComponentInParent<BossMissileLauncher>( );

        //Initializing planet pos
        planetPos = GameObject.Find( "Planet 8" ).transform.position;

        //Starting settings
        canShoot = false;
        // Because the boss starts at the top edge, the first SetMoveTarget pick is always the left
        // or right edge.
        moveTarget = topEdgeCollider.position;
        audioSource = GetComponent<AudioSource>( );

        //Set current health to slider's max value
        gameManager.GetComponent<NewWave>().SetInitialProgress(health);

        //Initializing explosion transform
        explosionTransform = GameObject.Find( "ExplosionTransform" ).transform;
        // Puts the original materials back 0.2 seconds after start.
        StartCoroutine( SetInitialMat( ) );
    }

    IEnumerator SetInitialMat( )
    {
        yield return new WaitForSeconds(0.2f);
        shipModel.GetComponent<Renderer>( ).materials = arrayOfMats;
    }

    /// <summary>
    /// Each run waits 5 seconds, then switches axis: from a left or right edge it picks top or
    /// bottom, and from anywhere else it picks left or right, each with a 50 percent chance. It
    /// then pauses again and restarts itself only while battleMode is on.
    /// </summary>
    IEnumerator SetMoveTarget( )
    {
        yield return new WaitForSeconds( 5.0f );

        if( battleMode && !dead )
        {
            if( Random.value < 0.5f ) randomSide = true;
            else randomSide = false;

            if( moveTarget == rightEdgeCollider.position || moveTarget == leftEdgeCollider.position )
            {
                if( randomSide ) moveTarget = topEdgeCollider.position;
                else moveTarget = bottomEdgeCollider.position;
            }
            else
            {
                if( randomSide ) moveTarget = leftEdgeCollider.position;
                else moveTarget = rightEdgeCollider.position;
            }
        }

        // With the defaults of 30 and 15, this pause is a whole number of seconds between 15 and
        // 30, on top of the fixed 5 seconds above.
        yield return new WaitForSeconds( Random.Range( maxTimeBetweenMovement, minTimeBetweenMovement ) );

        if( battleMode ) StartCoroutine( SetMoveTarget( ) );
    }

    private void TargetPlayer( )
    {
        // The body faces a point on the z axis at the top edge's depth, with -z as up, so its
        // heading depends on that edge, not on the player.
        controller.transform.LookAt( new Vector3( 0, 0, topEdgeCollider.position.z ), new Vector3( 0, 0, -1 ) );

        // Each weapon aims at the player's x and y but keeps its own z, so it turns within its
        // plane. A frozen weapon holds its last aim.
        if( !blasterWeaponScript.isFrozen ) blasterWeapon.transform.LookAt( new Vector3( target.transform.position.x, target.transform.position.y, blasterWeapon.transform.position.z ), transform.up );

        if( !laserWeaponScript.isFiring && !laserWeaponScript.isFrozen )
        {
            // The laser also holds its aim while firing. After LookAt it is spun 180 degrees about
            // its y axis.
            laserWeapon.transform.LookAt( new Vector3( target.transform.position.x, target.transform.position.y, laserWeapon.transform.position.z ), transform.up );
            laserWeapon.transform.Rotate( 0, 180, 0 );
        }

        if( !missileWeaponScript.isFrozen ) missileWeapon.transform.LookAt( new Vector3( target.transform.position.x, target.transform.position.y, missileWeapon.transform.position.z ), transform.up );
    }

    public void ShootPlayer( )
    {
        StartCoroutine( FireBlaster( ) );
        StartCoroutine( FireLaser( ) );
        StartCoroutine( FireMissile( ) );
    }

    /// <summary>
    /// The burst is 5, 10 or 50 shots by phase, spaced blasterShotFreq apart, then a rest of
    /// blasterBurstFreq. With defaults, phase 2 is 10 × 0.2 = 2 seconds of fire plus 7 of rest, a 9
    /// second cycle. The checks run once, so a burst already under way finishes even if canShoot or
    /// dead changes.
    /// </summary>
    IEnumerator FireBlaster( )
    {
        if( canShoot && blasterHealth > 1 && !dead )
        {
            switch( phase )
            {
                case 1:
                    //Firing single shot burst
                    for( int i = 0; i < 5; i++ )
                    {
                        blasterWeapon.GetComponent<FireBulletEnemy>( ).Fire( );
                        yield return new WaitForSeconds( blasterShotFreq );
                    }
                    break;

                case 2:
                    //Firing single shot burst
                    for( int i = 0; i < 10; i++ )
                    {
                        blasterWeapon.GetComponent<FireBulletEnemy>( ).Fire( );
                        yield return new WaitForSeconds( blasterShotFreq );
                    }
                    break;

                case 3:
                    //Firing single shot burst
                    for( int i = 0; i < 50; i++ )
                    {
                        blasterWeapon.GetComponent<FireBulletEnemy>( ).Fire( );
                        yield return new WaitForSeconds( blasterShotFreq );
                    }
                    break;
            }
        }

        // The rest runs even when nothing fired, so a skipped volley still costs the full pause.
        yield return new WaitForSeconds( blasterBurstFreq );

        if( battleMode ) StartCoroutine( FireBlaster( ) );
    }

    /// <summary>
    /// This fires 1, 2 or 3 missiles by phase, missileFireFreq apart, then rests missileBurstFreq
    /// seconds. Phase 3 with defaults takes 0.7 × 2 = 1.4 seconds plus 10, an 11.4 second cycle.
    /// </summary>
    IEnumerator FireMissile( )
    {
        if( canShoot && missileHealth > 1 && !dead )
        {
            switch( phase )
            {
                case 1:
                    //Fire missiles
                    missileWeapon.GetComponent<FireMissile>( ).Fire( );
                    break;

                case 2:
                    //Fire two missiles
                    missileWeapon.GetComponent<FireMissile>( ).Fire( );
                    yield return new WaitForSeconds( missileFireFreq );
                    missileWeapon.GetComponent<FireMissile>( ).Fire( );
                    break;

                case 3:
                    //Fire three missiles
                    missileWeapon.GetComponent<FireMissile>( ).Fire( );
                    yield return new WaitForSeconds( missileFireFreq );
                    missileWeapon.GetComponent<FireMissile>( ).Fire( );
                    yield return new WaitForSeconds( missileFireFreq );
                    missileWeapon.GetComponent<FireMissile>( ).Fire( );
                    break;
            }
        }

        yield return new WaitForSeconds( missileBurstFreq );

        if( battleMode ) StartCoroutine( FireMissile( ) );
    }

    /// <summary>
    /// This calls the beam launch for the current phase and plays the boss's audio source, then
    /// waits laserFireFreq seconds, 20 by default.
    /// </summary>
    IEnumerator FireLaser( )
    {
        if( canShoot && laserHealth > 1 && !dead )
        {
            switch( phase )
            {
                case 1:
                    //Fire charge beam single
                    laserWeaponScript.Phase1Launch( );
                    break;

                case 2:
                    //Fire long beam
                    laserWeaponScript.Phase2Launch( );
                    break;

                case 3:
                    //Fire 4 beams
                    laserWeaponScript.Phase3Launch( );
                    break;
            }

            audioSource.Play( );
        }

        yield return new WaitForSeconds( laserFireFreq );

        if( battleMode ) StartCoroutine( FireLaser( ) );
    }

    private void MoveAI( )
    {
        // The boss fires only when it is less than 10 units ahead of the player in z. For example,
        // boss z 25 and player z 10 differ by 15, so it holds fire.
        if( transform.position.z - target.transform.position.z < 10 ) canShoot = true;
        else canShoot = false;

        if( battleMode )
        {
            if( !initialTargeting )
            {
                StartCoroutine( SetMoveTarget( ) );
                ShootPlayer( );
                initialTargeting = true;
            }

            // Each fixed step covers movementSpeed / 100 of the remaining gap. With the default
            // 0.2 that is 0.2 percent per step, so the boss slows as it closes in.
            transform.position = Vector3.Lerp( transform.position, moveTarget, movementSpeed / 100 );
        }
        else
        {
            // The old chains end after their current waits because battleMode is now false.
            // Clearing the latch lets the next battle start fresh ones.
            if( initialTargeting ) initialTargeting = false;

            transform.position = Vector3.Lerp( transform.position, planetPos, movementSpeed / 100 );
        }
    }

    //TAKE DAMAGE FOR BOSS BODY
    public void takeDamage( float damage )
    {
        // Only body hits come through this overload. The drop below 500 moves phase 1 to phase 2
        // with a new wave and a pause in battle; from the default 1000, a hit leaving 480 does
        // this.
        health -= damage;

        // Any hit that leaves more than 1 health flashes the hurt material; a killing hit starts
        // the next wave and the explosion instead, and dead stops them from starting twice.
        if( health > 1 ) StartCoroutine( FlashWhenHit( ) );
        else if( !dead )
        {
            gameManager.GetComponent<NewWave>().CreateNewWave();
            StartCoroutine( ExplodeShip( ) );
        }

        // If a lost weapon already raised the phase, this block is skipped because phase is no
        // longer under 2.
        if( health < 500 && phase < 2 )
        {
            gameManager.GetComponent<NewWave>().CreateNewWave();
            phase++;
            battleMode = false;
        }

        //Set current health to slider value
        gameManager.GetComponent<NewWave>().SetProgress(health);
    }

    //TAKE DAMAGE FOR BOSS SUBPARTS
    public void takeDamage( float damage, int weaponHit )
    {
        // Weapon hits also count against the body health, so shooting a weapon brings the boss
        // closer to death as well, and the hit that empties it kills the boss.
        health -= damage;
        if( health <= 1 && !dead )
        {
            gameManager.GetComponent<NewWave>().CreateNewWave();
            StartCoroutine( ExplodeShip( ) );
        }

        // weaponHit picks 1 blaster, 2 laser or 3 missile, and any other value only lowers body
        // health. Unlike the body overload, there is no ship flash and no 500 threshold here.
        switch( weaponHit )
        {
            case 1: //Call for blaster damage reaction
                StartCoroutine( blasterWeaponScript.FlashWhenHit( ) );

                blasterHealth -= damage;
                // A weapon under 1 health is disabled and moves the phase on by one, up to 3; only
                // the first loss out of phase 1 also calls a new wave and leaves battle mode.
                if( blasterHealth < 1 )
                {
                    StartCoroutine( DisableShip( blasterWeapon ) );

                    if( phase < 2 )
                    {
                        gameManager.GetComponent<NewWave>().CreateNewWave();
                        battleMode = false;
                    }
                    if( phase < 3 ) ++phase;
                }
                break;

            case 2:
                StartCoroutine( laserWeaponScript.FlashWhenHit( ) );

                laserHealth -= damage;
                if( laserHealth < 1 )
                {
                    StartCoroutine( DisableShip( laserWeapon ) );

                    if( phase < 2 )
                    {
                        gameManager.GetComponent<NewWave>().CreateNewWave();
                        battleMode = false;
                    }
                    if( phase < 3 ) ++phase;
                }
                break;

            case 3:
                StartCoroutine( missileWeaponScript.FlashWhenHit( ) );

                missileHealth -= damage;
                if( missileHealth < 1 )
                {
                    StartCoroutine( DisableShip( missileWeapon ) );

                    if( phase < 2 )
                    {
                        gameManager.GetComponent<NewWave>().CreateNewWave();
                        battleMode = false;
                    }
                    if( phase < 3 ) ++phase;
                }
                break;
        }

        //Set current health to slider value
        gameManager.GetComponent<NewWave>().SetProgress(health);
    }

    /// <summary>
    /// The loop runs while dead stays true, and this class never clears it, so the bursts repeat
    /// indefinitely. Each pass waits a random 0 to 1 second.
    /// </summary>
    IEnumerator ExplodeShip( )
    {
        dead = true;
        novaExploder.Play( );
        rocketExploder.Play( );
        while( dead )
        {
            GetComponent<FireParticleEnemy>( ).Fire( );
            //Setting explosion transform to a position behind the ship
            explosionTransform.position = new Vector3( transform.position.x, transform.position.y - 0.75f, transform.position.z - 2.0f );
            //Updating explosion's transform to get a random position from around the ship main body
            explosionTransform.position = new Vector3( explosionTransform.position.x + Random.Range( -4.6f, 4.6f ), explosionTransform.position.y + Random.Range( -1.5f, 1.5f ), explosionTransform.position.z );
            yield return new WaitForSeconds( Random.value );
        }
    }

    /// <summary>
    /// Plays the weapon's own particle effect, then deactivates the weapon object.
    /// </summary>
    IEnumerator DisableShip( GameObject GO )
    {
        GO.GetComponent<FireParticleEnemy>( ).Fire( );
        GO.SetActive( false );
        yield return new WaitForEndOfFrame( );
    }

    /// <summary>
    /// Shows the hurt materials for 0.05 seconds, then the originals. With overlapping hits, each
    /// one restores the originals when its own wait ends.
    /// </summary>
    IEnumerator FlashWhenHit( )
    {
        shipModel.GetComponent<Renderer>( ).materials = arrayOfHurt;
        yield return new WaitForSeconds( 0.05f );
        shipModel.GetComponent<Renderer>( ).materials = arrayOfMats;
        yield return shipModel;
    }

    private void OnTriggerEnter( Collider col )
    {
        if( col.gameObject.tag == "playerBullet" )
        {
            // Bullets are told apart by the name Unity gives a prefab clone.
            if( col.gameObject.name == "BulletYellowParticle(Clone)" )
            {
                // With powerDamage on, blaster damage is scaled by damageMultiplier; the bullet is
                // then removed.
                if( playerControlScript.powerDamage ) takeDamage( playerControlScript.blasterDamage * playerControlScript.damageMultiplier );
                else takeDamage( playerControlScript.blasterDamage );
                col.GetComponent<DestroyBullet>( ).DestroyFromAnotherScript( );
                bulletSFX.PlaySound( );
            }
            else if( col.gameObject.name == "BulletBlueParticle(Clone)" )
            {
                // Gauss damage is double the base damage less the bullet's falloff. The bullet is
                // not destroyed here, and its falloff rises by 2 per hit, so gaussDamage 10 with
                // no multiplier deals 20, then 18, then 16.
                if( playerControlScript.powerDamage ) takeDamage( ( 2 * ( playerControlScript.gaussDamage * playerControlScript.damageMultiplier ) ) - col.gameObject.GetComponent<DestroyBullet>( ).gaussDamageFalloff );
                else takeDamage( ( 2 * playerControlScript.gaussDamage ) - col.gameObject.GetComponent<DestroyBullet>( ).gaussDamageFalloff );

                col.gameObject.GetComponent<DestroyBullet>( ).gaussDamageFalloff = col.gameObject.GetComponent<DestroyBullet>( ).gaussDamageFalloff + 2;
                bulletSFX.PlaySound( );
            }
            else if( col.gameObject.name == "BulletFreeze(Clone)" )
            {
                // Freeze hits deal five times freezeDamage, ignore the multiplier and leave the
                // bullet and sound alone.
                takeDamage( playerControlScript.freezeDamage * 5 );
            }
        }
        else if( col.gameObject.tag == "Player" )
        {
            // Touching the player costs the boss a flat 5 health.
            takeDamage( 5.0f );
        }
    }

    /// <summary>
    /// Returns the array itself, not a copy, so editing its slots changes the boss's own frozen
    /// set.
    /// </summary>
    public Material[] GetFrozenMat( )
    {
        return arrayOfFrozen;
    }

    /// <summary>
    /// Likewise returns the same hurt array that FlashWhenHit assigns on each body hit.
    /// </summary>
    public Material[] GetHurtMat( )
    {
        return arrayOfHurt;
    }

    private void FixedUpdate( )
    {
        // Aiming runs only in battle, but MoveAI runs on every step because it also sets canShoot
        // and handles the drift to planetPos.
        if( battleMode )
        {
            TargetPlayer( );
        }
        MoveAI( );
    }
}
