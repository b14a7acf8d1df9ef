using UnityEngine;

public class FireGaussPlayer : MonoBehaviour
{
    [TextArea(6, 10)]
    public string scriptDescription = "Part 1 of the enemy pooling system. This script is responsible for actually spawning the guass." +
        "\n\nAuthors:\nJane Doe, X0000000 - Lead programmer";

    /// <summary>
    /// Takes a gauss round from the pool, placed and aimed as this gun is. When the pool is
    /// exhausted and gives null, nothing fires.
    /// </summary>
    public void Fire()
    {
        GameObject bullet = ObjectPoolerPlayerGauss.current.GetPooledObject();

        if (bullet == null) return;
        bullet.transform.position = transform.position; //We don't want to use the shootingturrets position because we want the bullets to clear the turret properly
        bullet.transform.rotation = transform.rotation; //Rotation is simple, just the way the turret is looking
        bullet.SetActive(true);
    }
}
