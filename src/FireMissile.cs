/*
 * Launches one pooled boss missile from a point three units left or right of bossTurret, aimed
 * along the turret's rotation; a null from the pool means nothing fires.
 */
using UnityEngine;

public class FireMissile : MonoBehaviour
{
    public Transform bossTurret;
    [TextArea(6, 10)]
    public string scriptDescription = "Part 1 of the enemy pooling system. This script is responsible for actually spawning the missiles."
                                    + "\n\nAuthors:\nSam Example, S0000000 - Lead programmer";

    public void Fire()
    {
        GameObject misl = ObjectPoolerBossMissile.current.GetPooledObject();
        if (misl == null) return;
        // Random.value lies between 0 and 1, so this is an even coin flip between the two sides.
        if (Random.value < 0.5f)
            misl.transform.position = new Vector3(bossTurret.transform.position.x + 3, bossTurret.transform.position.y, bossTurret.transform.position.z);
        else
            misl.transform.position = new Vector3(bossTurret.transform.position.x - 3, bossTurret.transform.position.y, bossTurret.transform.position.z);
        misl.transform.rotation = bossTurret.transform.rotation;
        misl.SetActive(true);
    }
}
