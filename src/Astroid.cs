using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled asteroid: drifts, pushes off nearby asteroids, takes damage from bullets and ships, and
/// splits or returns to the pool when health drops below 1.
/// </summary>
public class Astroid : MonoBehaviour
{
    [Range(0, 10)]
    public float frozenState;

    [Header("Material reference")]
    public Material frozenMat;
    public Material initMat;


    [Header("Damage Astroid can cause")]
    public float astroidDamage = 1f;

    [Header("astroidHealth")]
    public float asteroidHealth = 20f;
    public float asteroidInitHealth = 20f;
    public float[] asteroidsAngles;

    [Header("Can this astroid be split")]
    public bool asteroidCanBeSplit = true; // Can the astroid be split in two
    [HideInInspector] public bool isColliding; // Track collisions

    [HideInInspector] public Rigidbody rb;
    [HideInInspector] public MeshRenderer mRenderer;
    [HideInInspector] public Transform target;
    [HideInInspector] public float LastTouchedAngle;
    public GameObject LastTouchedGO;
    [HideInInspector] public SphereCollider sCollider;
    private PlayerControls playerControlScript;

    [Header("Frozen settings")]
    public bool asteroidFrozen = false;

    void Start()
    {
        target = GameObject.Find("Player").GetComponent<Transform>();
        playerControlScript = target.gameObject.GetComponent<PlayerControls>();

        sCollider = GetComponent<SphereCollider>();
        mRenderer = GetComponent<MeshRenderer>();
        initMat = mRenderer.material; //store the default material for each instance
        rb = GetComponent<Rigidbody>();

    }

    void OnTriggerStay(Collider col)
    {
        // Asteroids don't like to be too close. Keep them apart a little..
        if (col.gameObject.tag == "asteroid")
        {
            // Applied every physics step while overlapping, along the line from the other asteroid
            // to this one; VelocityChange ignores mass.
            rb.AddForce(-Vector3.Normalize(col.transform.position - this.transform.position), ForceMode.VelocityChange);
        }
    }

    void OnTriggerEnter(Collider col) // if colliding with bullet or player.
    {
        // Degrees, in the XY plane, from this asteroid to whatever touched it, in -180..180; an
        // object straight above gives 90. The split aims its pieces from this value.
        LastTouchedAngle = Mathf.Atan2(col.transform.position.y - this.transform.position.y, col.transform.position.x - this.transform.position.x) * 180 / Mathf.PI;

        // gose into damage function depending on What damageType of bullet.

        if (col.gameObject.tag == "playerBullet")
        {
            // Bullet types are told apart by clone name, so renaming a bullet prefab skips its
            // damage here.
            if (col.gameObject.name == "BulletYellowParticle(Clone)")
            {
                if (playerControlScript.powerDamage) takeDamage(playerControlScript.blasterDamage * playerControlScript.damageMultiplier);
                else takeDamage(playerControlScript.blasterDamage);
                rb.AddForce(DirectionBetween2Points(this.transform.position, col.transform.position) * 100);
                col.GetComponent<DestroyBullet>().DestroyFromAnotherScript();
            }
            else if (col.gameObject.name == "BulletBlueParticle(Clone)")
            {
                // Falloff is read before being raised by 2, so this hit uses the old value;
                // gaussDamage 10 with falloff 2 deals 8.
                if (playerControlScript.powerDamage) takeDamage((playerControlScript.gaussDamage * playerControlScript.damageMultiplier) - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff);
                else takeDamage(playerControlScript.gaussDamage - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff);
                rb.AddForce(DirectionBetween2Points(this.transform.position, col.transform.position) * 200);
                col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff += 2;
                col.GetComponent<DestroyBullet>().DestroyFromAnotherScript();
            }
            else if (col.gameObject.name == "BulletFreeze(Clone)")
            {
                // Applied again on every trigger entry; this bullet is not destroyed here.
                rb.velocity *= .95f; //freeze bullet reduces velocity of asteroid
                takeDamage(playerControlScript.freezeDamage);
            }
        }
         
        // damage to ship
        if (col.gameObject.tag == "Player" && !isColliding)
        {
            // The flag makes one contact count once, and the collider stays solid for the one
            // second until Trigger() restores it.
            isColliding = true;
            sCollider.isTrigger = false;
            StartCoroutine(Trigger());
            rb.AddForce(DirectionBetween2Points(this.transform.position, col.transform.position) * (100 * col.GetComponent<Rigidbody>().velocity.magnitude));
            col.attachedRigidbody.AddForce(-DirectionBetween2Points(this.transform.position, col.transform.position) * 5000);
            // Player speed 6.4 deals 4 + 6 = 10.
            takeDamage(4 + Mathf.Round(col.attachedRigidbody.velocity.magnitude));

        }

        // damage to enemy ship
        if (col.gameObject.tag == "Enemy" && !isColliding)
        {
            isColliding = true;
            sCollider.isTrigger = false;
            StartCoroutine(Trigger());
            rb.AddForce(DirectionBetween2Points(this.transform.position, col.transform.position) * 1500);

        }


    }

    public void takeDamage(float damage)//astroid deals with damage and how its split up and flung.
    {
        asteroidHealth -= damage;
        // Anything under 1 counts as destroyed, so 0.5 remaining still destroys it.
        if (asteroidHealth < 1)
        {
            if (asteroidCanBeSplit)
            {
                AstroidSplit(LastTouchedAngle);
                GetComponent<FireParticleAsteroids>().Fire();
                gameObject.SetActive(false);
            }
            else
            {
                GetComponent<FireParticleAsteroids>().Fire();
                // Unsplittable asteroids are split halves; doubling their scale and allowing the
                // split again undo the halving before they go back to the pool.
                asteroidHealth = asteroidInitHealth;
                sCollider.isTrigger = true;
                transform.localScale = transform.localScale * 2;
                asteroidCanBeSplit = true;
                gameObject.SetActive(false);
            }
        }

    }


    public virtual IEnumerator Trigger()
    {
        yield return new WaitForSeconds(1);
        sCollider.isTrigger = true;
        isColliding = false;
    }

    public void AstroidSplit(float lastTouchA)// split astroid.
    {
        // Fills asteroidsAngles; the frozen case gives six angles and this method reads indices 0
        // and 1.
        DirectionAngles(lastTouchA, asteroidFrozen);

        // Astroid A
        GameObject astroid = ObjectPoolerAstroids.current.GetPooledObject();
        // With the pool empty, this returns before resetting this asteroid's health and trigger.
        if (astroid == null) return;
        astroid.transform.localScale = astroid.transform.localScale * .5f;

        // Places the piece 2 units out at the given angle; 150° gives an offset of (-1.73, 1).
        float SpawnX = 2f * Mathf.Cos((asteroidsAngles[0] * Mathf.PI) / 180) + transform.position.x;
        float SpawnY = 2f * Mathf.Sin((asteroidsAngles[0] * Mathf.PI) / 180) + transform.position.y;
        float SpawnZ = transform.position.z;
        astroid.transform.position = new Vector3(SpawnX, SpawnY, SpawnZ);

        astroid.SetActive(true);
        // Pieces cannot split again, so destroying them takes the scale-restoring branch of
        // takeDamage.
        astroid.GetComponent<Astroid>().asteroidCanBeSplit = false;
        astroid.GetComponent<Astroid>().asteroidHealth = 10;
        // The offset is unnormalised, so the push is 500 × 2 along the outward line.
        astroid.GetComponent<Rigidbody>().AddForce(DirectionBetween2Points(astroid.transform.position, transform.position) * 500); //new position + the pos of the astroid
        // Integer Random.Range excludes the maximum, giving whole values from -3 to 2.
        astroid.GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-3, 3));


        // Astroid B
        GameObject astroid2 = ObjectPoolerAstroids.current.GetPooledObject();
        if (astroid2 == null) return;
        astroid2.transform.localScale = astroid2.transform.localScale * .5f;

        float SpawnX2 = 2f * Mathf.Cos((asteroidsAngles[1] * Mathf.PI) / 180) + transform.position.x;
        float SpawnY2 = 2f * Mathf.Sin((asteroidsAngles[1] * Mathf.PI) / 180) + transform.position.y;
        float SpawnZ2 = transform.position.z;
        astroid2.transform.position = new Vector3(SpawnX2, SpawnY2, SpawnZ2);

        astroid2.SetActive(true);
        astroid2.GetComponent<Astroid>().asteroidCanBeSplit = false;
        astroid2.GetComponent<Astroid>().asteroidHealth = 5;
        astroid2.GetComponent<Rigidbody>().AddForce(DirectionBetween2Points(astroid2.transform.position, transform.position) * 500); //new position + the pos of the astroid
        astroid2.GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-3, 3));


        // This is the Astroid that is already there
        asteroidHealth = asteroidInitHealth;
        sCollider.isTrigger = true;
    }

    public void DirectionAngles(float hitlAngle, bool frozen)// spawn direction of astroids
    {
        asteroidsAngles = null;
        int angleCount = -1;

        if (!frozen)
        {
            asteroidsAngles = new float[2];

            for (int i = -1; i < 2; i += 2)
            {
                angleCount++;
                // i = -1 gives hit + 210 and i = 1 gives hit + 150: two pieces 30° either side of
                // the point opposite the hit. A hit at 90 gives 300 and 240.
                asteroidsAngles[angleCount] = hitlAngle + (180 + 30 * -i);
            }
        }
        else
        {
            asteroidsAngles = new float[6];

            // i runs -5, -3, -1, 1, 3, 5, giving offsets 230 down to 130 in 20° steps.
            for (int i = -5; i < 6; i += 2)
            {
                angleCount++;
                if (i == 0)
                {
                    asteroidsAngles[angleCount] = hitlAngle + (180);

                }
                else
                {
                    asteroidsAngles[angleCount] = hitlAngle + (180 + 10 * -i);
                }


            }


        }

    }

    public Vector3 DirectionBetween2Points(Vector3 pointA, Vector3 pointB)
    {
        // Not normalised, so callers' forces grow with the distance between the points.
        Vector3 direction = pointA - pointB;
        return direction;
    }

    void OnEnable()
    {
        // Runs again on every enable from the pool. After 20 s the asteroid goes back to the
        // pool.
        StartCoroutine(DeathTimer());
        // Deactivation stops Trigger(), so a reused asteroid clears the contact flag here.
        isColliding = false;
    }

    //kill enemy if dosnt die in 20 seconds will put it onto the pool again.
    IEnumerator DeathTimer()
    {
        yield return new WaitForSeconds(20);
        // A whole asteroid goes back unsplit; 50 damage sends a piece back whole.
        if (asteroidCanBeSplit)
        {
            asteroidHealth = asteroidInitHealth;
            sCollider.isTrigger = true;
            gameObject.SetActive(false);
        }
        else takeDamage(50);
    }

    void Update()
    {
        // Freezing starts at 10 and ends at 0. frozenState only drops while frozen, at 1 per
        // second, so a freeze lasts about 10 seconds.
        if (frozenState >= 10) asteroidFrozen = true;
        if (frozenState <= 0)
        {
            asteroidFrozen = false;
            if (mRenderer.material != initMat)// restore the default material once no longer frozen
            {
                mRenderer.material = initMat;
            }

        }


        if (asteroidFrozen)
        {
            frozenState -= Time.deltaTime;
        }


    }
}
