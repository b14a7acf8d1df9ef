/*
 * Places one pooled enemy particle at enemyShip's position and rotation and activates it;
 * EnemyType5 calls this as a ship is disabled, and a null from the pool skips the effect.
 */
using UnityEngine;

public class FireParticleEnemy : MonoBehaviour
{
    public Transform enemyShip;
    [TextArea(6, 10)]
    public string scriptDescription = "Part 1 of the enemy pooling system. This script is responsible for actually spawning the particles."
                                    + "\n\nAuthors:\nSam Example, S0000000 - Lead programmer";

    public void Fire()
    {
        GameObject part = ObjectPoolerEnemyParticle.current.GetPooledObject();
        if (part == null) return;
        part.transform.position = enemyShip.transform.position;
        part.transform.rotation = enemyShip.transform.rotation;
        part.SetActive(true);
    }
}
