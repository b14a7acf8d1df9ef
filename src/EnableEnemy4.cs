/*
 * Spawn takes an inactive type-4 enemy from its pool, places it at enemySpawn and activates it;
 * null spawns nothing.
 */
using UnityEngine;

public class EnableEnemy4 : MonoBehaviour
{
    public Transform enemySpawn;

    public void Spawn()
    {
        GameObject enemy4 = ObjectPoolerEnemyType4.current.GetPooledObject();

        if (enemy4 == null)
            return;

        enemy4.transform.position = enemySpawn.transform.position;
        enemy4.transform.rotation = enemySpawn.transform.rotation;
        enemy4.SetActive(true);
    }
}
