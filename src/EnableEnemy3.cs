/*
 * Spawn takes an inactive type-3 enemy from its pool, places it at enemySpawn and activates it;
 * null spawns nothing.
 */
using UnityEngine;

public class EnableEnemy3 : MonoBehaviour
{
    public Transform enemySpawn;

    public void Spawn()
    {
        GameObject enemy3 = ObjectPoolerEnemyType3.current.GetPooledObject();

        if (enemy3 == null)
            return;

        enemy3.transform.position = enemySpawn.transform.position;
        enemy3.transform.rotation = enemySpawn.transform.rotation;
        enemy3.SetActive(true);
    }
}
