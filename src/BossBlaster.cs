/*
 * Lets the boss's blaster part take player bullet hits: its trigger applies the same yellow, blue
 * and freeze damage rules as BossBeam but passes 1 instead of 2 as the second argument to the
 * parent Boss's takeDamage. Freeze hits build up frozenAmount and, past 5.0, swap the blaster
 * model to the boss's frozen materials for five seconds, while FlashWhenHit briefly shows the hurt
 * materials and then restores whichever set should be visible.
 */
using UnityEngine;
using System.Collections;

public class BossBlaster : MonoBehaviour {
	//Settings
	[Header ("Player")]
	public Transform            targetPlayer;
    private PlayerControls      playerControlScript;
    private Boss                bossScript;
    private float               frozenAmount;

    [Header ("Model reference")]
    public GameObject           blasterModel;
    private Material[]          arrayOfMats;
    public bool                 isFrozen = false;
    private void Start () {
        bossScript = GetComponentInParent<Boss>();
        playerControlScript = targetPlayer.gameObject.GetComponent<PlayerControls>();

        // Get material
        arrayOfMats = new Material[blasterModel.GetComponent<Renderer>().materials.Length];
        // Saves the renderer's starting materials so later swaps can be undone.
        for (int i = 0; i < arrayOfMats.Length; i++) {
            arrayOfMats[i] = blasterModel.GetComponent<Renderer>().materials[i];
        }
    }
    private void OnTriggerEnter (Collider col) {
        if (col.gameObject.tag == "playerBullet") {
            if (col.gameObject.name == "BulletYellowParticle(Clone)") {
                if (playerControlScript.powerDamage)    bossScript.takeDamage(playerControlScript.blasterDamage * playerControlScript.damageMultiplier, 1);
                else                                    bossScript.takeDamage(playerControlScript.blasterDamage, 1);
                col.GetComponent<DestroyBullet>().DestroyFromAnotherScript();
            }
            else if (col.gameObject.name == "BulletBlueParticle(Clone)") {
                if (playerControlScript.powerDamage)    bossScript.takeDamage(playerControlScript.gaussDamage * playerControlScript.damageMultiplier - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff, 1);
                else                                    bossScript.takeDamage(playerControlScript.gaussDamage - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff, 1);
                // The blue bullet survives the hit; raising its falloff by 2 lowers the damage of
                // each later hit it scores.
                col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff += 2.0f;
            }
            else if (col.gameObject.name == "BulletFreeze(Clone)") {
                bossScript.takeDamage(playerControlScript.freezeDamage * 5, 1);

                frozenAmount += .03f;
                // About 167 freeze hits at 0.03 each pass 5.0; the isFrozen check keeps a second
                // freeze from starting while one runs.
                if (frozenAmount > 5.0f && !isFrozen)  StartCoroutine(Frozen());
            }
        }
    }

    public IEnumerator FlashWhenHit () {
        blasterModel.GetComponent<Renderer>().materials = bossScript.GetHurtMat();
        yield return new WaitForSeconds (0.05f);
        // A flash during a freeze must return to the frozen materials rather than the originals,
        // or the freeze would look as if it had ended early.
        if (isFrozen)   blasterModel.GetComponent<Renderer>().materials = bossScript.GetFrozenMat();
        else            blasterModel.GetComponent<Renderer>().materials = arrayOfMats;
        yield return blasterModel;
    }

    IEnumerator Frozen () {
        blasterModel.GetComponent<Renderer>().materials = bossScript.GetFrozenMat();
        isFrozen = true;
        yield return new WaitForSeconds(5.0f);
        blasterModel.GetComponent<Renderer>().materials = arrayOfMats;
        frozenAmount = 0.0f;
        isFrozen = false;
    }
}
