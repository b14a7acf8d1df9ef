using UnityEngine;

public class FireBulletPlayer : MonoBehaviour
{
    [TextArea(6, 10)]
    public string scriptDescription = "Part 1 of the enemy pooling system. This script is responsible for actually spawning the bullets." +
        "\n\nAuthors:\nJane Doe, X0000000 - Lead programmer";

    /// <summary>
    /// Takes a bullet from the pool, places it on this gun's transform and activates it. When the
    /// pool gives null, the shot is skipped.
    /// </summary>
    public void Fire()
    {
        GameObject bullet = ObjectPoolerPlayerBullet.current.GetPooledObject();

        if (bullet == null) return;
        bullet.transform.position = transform.position; //We don't want to use the shootingturrets position because we want the bullets to clear the turret properly
        bullet.transform.rotation = transform.rotation; //Rotation is simple, just the way the turret is looking
        bullet.SetActive(true);
    }
}
