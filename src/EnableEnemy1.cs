/*
 * Spawn takes an inactive enemy from the type-1 pool, moves and rotates it to enemySpawn, then
 * activates it.
 */
using UnityEngine;

public class EnableEnemy1 : MonoBehaviour
{
    public Transform enemySpawn;

    [TextArea(6, 10)]
    public string scriptDescription = "Part 1 of the enemy pooling system. This script is responsible for actually spawning the enemies.\n\n" +
                                      "Authors:\n" +
                                      "Jordan Sample, S0000000 - Lead programmer";

    public void Spawn()
    {
        GameObject enemy1 = ObjectPoolerEnemyType1.current.GetPooledObject();

        // The pool returns null only when every pooled enemy is active and willGrow is off, so no
        // enemy spawns.
        if (enemy1 == null)
            return;

        enemy1.transform.position = enemySpawn.transform.position;
        enemy1.transform.rotation = enemySpawn.transform.rotation;
        enemy1.SetActive(true);
    }
}
