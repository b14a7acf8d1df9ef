/*
 * Spawn takes an inactive type-5 enemy from its pool, places it at enemySpawn and activates it;
 * null spawns nothing.
 */
using UnityEngine;

public class EnableEnemy5 : MonoBehaviour
{
    public Transform enemySpawn;

    public void Spawn()
    {
        GameObject enemy5 = ObjectPoolerEnemyType5.current.GetPooledObject();

        if (enemy5 == null)
            return;

        enemy5.transform.position = enemySpawn.transform.position;
        enemy5.transform.rotation = enemySpawn.transform.rotation;
        enemy5.SetActive(true);
    }
}
