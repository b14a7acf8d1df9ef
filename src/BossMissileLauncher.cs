/*
 * Turns player bullet hits on a boss missile into damage on the parent Boss, and swaps the
 * missile's materials for hit flashes and freezing. Start caches the player controls, the Boss and
 * the model's starting materials. OnTriggerEnter picks the damage from the bullet's object name.
 * Frozen and FlashWhenHit change the renderer's materials and later put back the cached set.
 */
using UnityEngine;
using System.Collections;

public class BossMissileLauncher : MonoBehaviour
{
   [Header("Player")]
   public Transform targetPlayer;

   private Boss bossScript;
   private PlayerControls playerControlScript;

   /// <summary>
   /// Freeze build-up: each freeze bullet adds 0.03, so it passes 5 after about 167 hits. Frozen
   /// resets it to 0.
   /// </summary>
   private float frozenAmount;
   [Header("Model reference")]
   public GameObject missileModel;
   /// <summary>
   /// The starting materials, put back when a flash or freeze ends.
   /// </summary>
   private Material[] arrayOfMats;
   public bool isFrozen = false;

   private void Start ()
   {
      bossScript = GetComponentInParent<Boss>();
      // targetPlayer must be assigned and carry PlayerControls, since its damage values are read
      // on every hit.
      playerControlScript = targetPlayer.gameObject.GetComponent<PlayerControls>();

      arrayOfMats = new Material[missileModel.GetComponent<Renderer>().materials.Length];
      //Copying current materials
      for (int i = 0; i < arrayOfMats.Length; i++)
      {
         arrayOfMats[i] = missileModel.GetComponent<Renderer>().materials[i];
      }
   }

   private void OnTriggerEnter (Collider col)
   {
      if (col.gameObject.tag == "playerBullet")
      {
         if(col.gameObject.name == "BulletYellowParticle(Clone)")
         {
            // With powerDamage on, blaster damage is scaled, e.g. a blasterDamage of 10 with a
            // damageMultiplier of 2 deals 20.
            if (playerControlScript.powerDamage)
               bossScript.takeDamage((playerControlScript.blasterDamage*playerControlScript.damageMultiplier), 3);
            else
               bossScript.takeDamage(playerControlScript.blasterDamage,3);
            // Only the yellow bullet is destroyed here; the blue bullet below is left alive.
            col.GetComponent<DestroyBullet>().DestroyFromAnotherScript();
         }
         else if(col.gameObject.name == "BulletBlueParticle(Clone)")
         {
            if (playerControlScript.powerDamage)
                            bossScript.takeDamage((playerControlScript.gaussDamage*playerControlScript.damageMultiplier) 
                               - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff, 3);
            else
                         bossScript.takeDamage(playerControlScript.gaussDamage
                             - col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff, 3);

                  // Each hit raises this bullet's falloff by 2, so a gauss damage of 20 deals 20,
                  // then 18, then 16.
                  col.gameObject.GetComponent<DestroyBullet>().gaussDamageFalloff += 2;
         }
         else if (col.gameObject.name == "BulletFreeze(Clone)")
         {
                   bossScript.takeDamage(playerControlScript.freezeDamage * 5, 3);
                   frozenAmount += 0.03f;
                   
                        // The isFrozen check keeps a second Frozen coroutine from starting while
                        // one is running.
                        if (frozenAmount > 5 && !isFrozen)
                            StartCoroutine (Frozen());
         }
      } 
        
   } //OnTriggerEnter()

    public IEnumerator FlashWhenHit()
    {
      // Shows the hurt materials for 0.05 seconds, then returns to the frozen set if a freeze is
      // running, or else to the originals.
      missileModel.GetComponent<Renderer>().materials = bossScript.GetHurtMat();
      yield return new WaitForSeconds(0.05f);
      if (isFrozen)
         missileModel.GetComponent<Renderer>().materials = bossScript.GetFrozenMat();
      else
         missileModel.GetComponent<Renderer>().materials = arrayOfMats;
      yield return missileModel;
    }

    private IEnumerator Frozen()
    {
      // Holds the frozen look for 5 seconds, then restores the originals and clears the build-up,
      // so the next freeze needs the full amount again.
      missileModel.GetComponent<Renderer>().materials = bossScript.GetFrozenMat();
      isFrozen = true;
      yield return new WaitForSeconds(5);
      missileModel.GetComponent<Renderer>().materials = arrayOfMats;
      frozenAmount = 0;
      isFrozen = false;
   }
}
