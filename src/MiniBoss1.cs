using UnityEngine;
using System.Collections;

/// <summary>
/// A mini-boss that uses the EnemyType1 behaviour but fires a missile and sets its own health.
/// </summary>
public class MiniBoss1 : EnemyType1
{
   public GameObject missile;
   [Header("Health")]
   [Range(50, 250)]
   public int bossHealth;

   protected override void Awake()
   {
      //Setting up the indicator manager
      enemyIndicatorManager = GameObject.Find("Indicators").GetComponent<EnemyIndicator>();
      // Sets health to the Inspector value, which can be 50 to 250.
      health = bossHealth;
   } 

   protected override void ShootPlayer()
   {
      // With shotFrequency n, each call has a 1 in n chance to fire, and only while canShoot is
      // true.
      int randomValue = Random.Range(0, shotFrequency);
      if (randomValue == 0 && canShoot)
      {
         GetComponent<FireMissile>().Fire();
         shotTimer = shotFrequencyWait;
      }
   } //ShootPlayer()

   /// <summary>
   /// Score is added before currentScoreValue is reset to scoreValue, so this kill counts at its
   /// current value.
   /// </summary>
   protected override IEnumerator DisableShip()
   {
      scoreManager.EnemyKilled();			//Telling the game manager that we've beaten this enemy
      scoreManager.score += currentScoreValue;
      ScoreText();
      currentScoreValue = scoreValue;

      //Updating the indicator manager
      enemyIndicatorManager.RemoveIndicator(ID);

      // Speed and health are restored here so the ship is ready when it is enabled again.
      movementSpeed = initSpeed;
      health = initHealth;
      yield return health;

      //Resetting all the values
      centered = false;
      yield return centered;
      canShoot = false;
      yield return canShoot;

      GetComponent<FireParticleEnemy>().Fire(); //Playing the destroy animation
      // Disabling the ship puts it back up for reuse instead of destroying it.
      gameObject.SetActive(false);	//Showing that the ship is destroyed
   }//DisableShip()

   void OnTriggerEnter (Collider col)
   {
      EnterTrigger(col);
   }
}
