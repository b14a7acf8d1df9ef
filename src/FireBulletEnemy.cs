/*
 * Fires one pooled enemy bullet from each turret's position and rotation; a null from the pool
 * skips the remaining turrets this volley.
 */
using UnityEngine;

public class FireBulletEnemy : MonoBehaviour
{
    public Transform[] enemyTurrets;

    public void Fire()
    {
        for (int i = 0; i < enemyTurrets.Length; i++)
        {
            GameObject bull = ObjectPoolerEnemyBullet.current.GetPooledObject();
            if (bull == null) return;
            bull.transform.position = enemyTurrets[i].transform.position;
            bull.transform.rotation = enemyTurrets[i].transform.rotation;
            bull.SetActive(true);
        }
    }
}
