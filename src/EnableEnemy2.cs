/*
 * Spawn takes an inactive type-2 enemy from its pool, places it at enemySpawn and activates it;
 * null spawns nothing.
 */
using UnityEngine;

public class EnableEnemy2 : MonoBehaviour
{
    public Transform enemySpawn;

    public void Spawn()
    {
        GameObject enemy2 = ObjectPoolerEnemyType2.current.GetPooledObject();

        if (enemy2 == null)
            return;

        enemy2.transform.position = enemySpawn.transform.position;
        enemy2.transform.rotation = enemySpawn.transform.rotation;
        enemy2.SetActive(true);
    }
}
