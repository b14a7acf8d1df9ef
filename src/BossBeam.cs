/*
 * Drives a boss's beam weapon: each phase's launch method starts a coroutine that charges, flashes
 * a warning, turns on a capsule trigger and steps a target size, while FixedUpdate grows or
 * shrinks the collider radius toward that size. The coroutines and the radius routine share
 * beamSize and increaseSize, so a coroutine sets beamSize first and then raises increaseSize, and
 * BeamCollider clears it once the matching band is reached. The same trigger also takes player
 * bullets, forwards their damage to the parent Boss and builds up a freeze that swaps the model's
 * materials for five seconds.
 */
using UnityEngine;
using System.Collections;

public class BossBeam : MonoBehaviour {
    private Transform beamTransform, targetTransform;

    [Header ("Settings")]
    public int					weaponPhase = 1;
    public float				phase1Charge = 3.0f, phase2Charge = 1.0f, phase3Charge = 0.5f;
    public float				fireLength = 5.0f;
    [ReadOnly]
    public bool 				isFiring = false, increaseSize = false;
    [ReadOnly]
    public int					beamSize = 1;
    public bool                 isFrozen = false;

    [Header ("Particle systems")]
    public ParticleSystem      	beamCharge;
    public ParticleSystem      	beamWarningFlash;
    public ParticleSystem      	beamSmallP, beamNormalP, beamLargeP;
    [Header ("Colliders")]
    public CapsuleCollider      beamCollider;
   
	[Header ("Player")]
	public Transform            targetPlayer;
	[Header ("Ship parts")]
	public Transform            mainTurret;
    private Boss                bossScript;
    private PlayerControls      playerControlScript;
    /// <summary>
    /// Grows by 0.03 per freeze bullet and is reset only when a freeze ends.
    /// </summary>
    private float               frozenAmount;

    [Header ("Model reference")]
    public GameObject           laserModel;
    private Material[]          arrayOfMats;

    private void Start () {
        beamCollider.enabled = false;
        bossScript          = GetComponentInParent<Boss>();
        playerControlScript = targetPlayer.gameObject.GetComponent<PlayerControls>();

        // Get material
        arrayOfMats = new Material[laserModel.GetComponent<Renderer>().materials.Length];
        // Copies each of the renderer's starting materials so FlashWhenHit and Frozen can put them
        // back after swapping in other sets.
        for (int i = 0; i < arrayOfMats.Length; i++) {
            arrayOfMats[i] = laserModel.GetComponent<Renderer>().materials[i];
        }
    }

    // Beam methods
    public void     Phase1Launch () {
        StartCoroutine(Phase1Fire());
    }
    /// <summary>
    /// With defaults: 3 s charge, three flashes 0.4 s apart, small beam for 2.5 s, normal beam for
    /// 2.5 s, 0.5 s shrink, collider off, then 1.5 s more, so isFiring clears about 11.2 s after
    /// launch.
    /// </summary>
    IEnumerator     Phase1Fire () {
        beamCharge.Play();
        yield return new WaitForSeconds(phase1Charge);
        beamCharge.Stop();
        isFiring = true;
        yield return new WaitForSeconds(0.4f);
        beamWarningFlash.Play();
        yield return new WaitForSeconds(0.4f);
        beamWarningFlash.Play();
        yield return new WaitForSeconds(0.4f);
        beamWarningFlash.Play();
        beamSmallP.Play();
        beamCollider.enabled = true;
        // The radius starts at 0 so BeamCollider grows it from nothing; at 1.5 units per second,
        // reaching 0.7 takes about 0.47 s.
        beamCollider.radius  = 0.0f;
        beamSize             = 1;
        increaseSize         = true;
        yield return new WaitForSeconds(fireLength / 2);
        beamSmallP.Stop();
        beamNormalP.Play();
        beamSize             = 2;
        increaseSize         = true;
        yield return new WaitForSeconds(fireLength / 2);
        // Size 0 makes BeamCollider shrink the radius at 2.5 units per second; the collider is
        // turned off after the 0.5 s wait whatever radius it has reached.
        beamSize             = 0;
        increaseSize         = true;
        yield return new WaitForSeconds(0.5f);
        beamCollider.enabled = false;
        beamNormalP.Stop();
        yield return new WaitForSeconds(1.5f);
        isFiring             = false;
    }

    public void     Phase2Launch () {
        StartCoroutine(Phase2Fire());
    }
    /// <summary>
    /// Follows Phase 1's pattern with a 1 s charge, flashes 0.3 s apart and the beam stepping from
    /// size 2 to size 3.
    /// </summary>
    IEnumerator     Phase2Fire () {
        beamCharge.Play();
        yield return new WaitForSeconds(phase2Charge);
        beamCharge.Stop();
        isFiring = true;
        yield return new WaitForSeconds(0.3f);
        beamWarningFlash.Play();
        yield return new WaitForSeconds(0.3f);
        beamWarningFlash.Play();
        yield return new WaitForSeconds(0.3f);
        beamWarningFlash.Play();
        beamNormalP.Play();
        beamCollider.enabled = true;
        beamCollider.radius  = 0.0f;
        beamSize             = 2;
        increaseSize         = true;
        yield return new WaitForSeconds(fireLength / 2);
        beamNormalP.Stop();
        beamLargeP.Play();
        beamSize             = 3;
        increaseSize         = true;
        yield return new WaitForSeconds(fireLength / 2);
        beamSize             = 0;
        increaseSize         = true;
        yield return new WaitForSeconds(0.5f);
        beamCollider.enabled = false;
        beamLargeP.Stop();
        yield return new WaitForSeconds(1.5f);
        isFiring             = false;
    }

    public void     Phase3Launch () {
        StartCoroutine(Phase3Fire());
    }
    /// <summary>
    /// Charges for 0.5 s, flashes 0.2 s apart and fires only the large beam for half of fireLength,
    /// so with defaults it ends about 5.6 s after launch.
    /// </summary>
    IEnumerator     Phase3Fire() {
        beamCharge.Play();
        yield return new WaitForSeconds(phase3Charge);
        beamCharge.Stop();
        isFiring = true;
        yield return new WaitForSeconds(0.2f);
        beamWarningFlash.Play();
        yield return new WaitForSeconds(0.2f);
        beamWarningFlash.Play();
        yield return new WaitForSeconds(0.2f);
        beamWarningFlash.Play();
        beamLargeP.Play();
        beamCollider.enabled = true;
        beamCollider.radius  = 0.0f;
        beamSize             = 3;
        increaseSize         = true;
        yield return new WaitForSeconds(fireLength / 2);
        beamSize             = 0;
        increaseSize         = true;
        yield return new WaitForSeconds(0.5f);
        beamCollider.enabled = false;
        beamLargeP.Stop();
        yield return new WaitForSeconds(1.5f);
        isFiring             = false;
    }
    /// <summary>
    /// Moves the radius toward beamSize's band each fixed step and clears increaseSize once inside
    /// it; e.g. size 2 from a radius of 0.7 climbs at 1.5 per second and stops between 1.3 and 1.32
    /// after about 0.4 s.
    /// </summary>
    private void BeamCollider () {
        if (beamSize == 0) {
            // For size 0 the stopping band is -0.02 to 0, so a radius that steps just below zero
            // still ends the shrink.
            if      (beamCollider.radius < -0.02f)     beamCollider.radius += Time.deltaTime * 2.5f;
            else if (beamCollider.radius > 0.0f)       beamCollider.radius -= Time.deltaTime * 2.5f;
            else                                       increaseSize = false;
        }
        else if (beamSize == 1) {
            if      (beamCollider.radius < 0.7f)       beamCollider.radius += Time.deltaTime * 1.5f;
            else if (beamCollider.radius > 0.72f)      beamCollider.radius -= Time.deltaTime * 1.5f;
            else                                       increaseSize = false;
        }
        else if (beamSize == 2) {
            if      (beamCollider.radius < 1.3f)       beamCollider.radius += Time.deltaTime * 1.5f;
            else if (beamCollider.radius > 1.32f)      beamCollider.radius -= Time.deltaTime * 1.5f;
            else                                       increaseSize = false;
        }
        else if (beamSize == 3) {
            if      (beamCollider.radius < 1.8f)       beamCollider.radius += Time.deltaTime * 1.5f;
            else if (beamCollider.radius > 1.82f)       beamCollider.radius -= Time.deltaTime * 1.5f;
            else                                       increaseSize = false;
        }
    }

    private void FixedUpdate () {
        // The radius changes only while increaseSize is set, so it holds steady once a band is
        // reached.
        if (increaseSize) BeamCollider();
    }

    private void Update() {
        // Releasing j, k or l starts the matching phase directly.
        if (Input.GetKeyUp("j"))   Phase1Launch();
        if (Input.GetKeyUp("k"))   Phase2Launch();
        if (Input.GetKeyUp("l"))   Phase3Launch();
    }

    private void OnTriggerEnter (Collider col) {
        // Bullets are told apart by tag and by the "(Clone)" name Unity gives instantiated
        // prefabs; every bullet kind here passes 2 as the second argument to Boss.takeDamage.
        if (col.gameObject.tag == "playerBullet") {
            if (col.gameObject.name == "BulletYellowParticle(Clone)") {
                if (playerControlScript.powerDamage)    bossScript.takeDamage(playerControlScript.blasterDamage * playerControlScript.damageMultiplier, 2);
                else                                    bossScript.takeDamage(playerControlScript.blasterDamage, 2);
                // Yellow bullets are destroyed on hit; blue ones are not and fly on with a larger
                // falloff.
                col.GetComponent<DestroyBullet>().DestroyFromAnotherScript();
            }
            else if (col.gameObject.name == "BulletBlueParticle(Clone)") {
                // Damage is gaussDamage, multiplied first when powerDamage is on, minus this
                // bullet's falloff; e.g. gaussDamage 10 with falloff 0 deals 10, then the falloff
                // becomes 2, so a second hit by the same bullet deals 8.
                if (playerControlScript.powerDamage)    bossScript.takeDamage(playerControlScript.gaussDamage * playerControlScript.damageMultiplier - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff, 2);
                else                                    bossScript.takeDamage(playerControlScript.gaussDamage - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff, 2);
                col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff += 2.0f;
            }
            else if (col.gameObject.name == "BulletFreeze(Clone)") {
                bossScript.takeDamage(playerControlScript.freezeDamage * 5, 2);

                frozenAmount += .03f;
                // At 0.03 per hit the freeze starts on about the 167th freeze-bullet hit; hits
                // during a freeze keep adding but start nothing until isFrozen clears.
                if (frozenAmount > 5.0f && !isFrozen)  StartCoroutine(Frozen());
            }
        }
    }

    /// <summary>
    /// Shows the boss's hurt materials for 0.05 s, then restores the frozen set if a freeze is
    /// running, otherwise the saved originals.
    /// </summary>
    public IEnumerator FlashWhenHit () {
        laserModel.GetComponent<Renderer>().materials = bossScript.GetHurtMat();
        yield return new WaitForSeconds(0.05f);
        if (isFrozen)   laserModel.GetComponent<Renderer>().materials = bossScript.GetFrozenMat();
        else            laserModel.GetComponent<Renderer>().materials = arrayOfMats;
        yield return laserModel;
    }

    /// <summary>
    /// The freeze lasts 5 s; clearing frozenAmount at the end means a new freeze needs the full
    /// build-up again.
    /// </summary>
    IEnumerator     Frozen () {
        laserModel.GetComponent<Renderer>().materials = bossScript.GetFrozenMat();
        isFrozen = true;
        yield return new WaitForSeconds(5.0f);
        laserModel.GetComponent<Renderer>().materials = arrayOfMats;
        frozenAmount = 0.0f;
        isFrozen = false;
    }
}
