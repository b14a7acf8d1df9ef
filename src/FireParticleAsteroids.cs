/*
 * Spawns a pooled particle at the asteroid's position and rotation each time Fire is called.
 */
using UnityEngine;

public class FireParticleAsteroids : MonoBehaviour
{
    public Transform asteroid;
    [TextArea(6,10)]
    public string scriptDescription = "Part 1 of the enemy pooling system. This script is responsible for actually spawning the particles.\n\nAuthors:\n"+
    	"Alex Sample, S0000000 - Lead programmer";

	public void Fire()
	{
		GameObject obj = ObjectPoolerAsteroidParticle.current.GetPooledObject();
		// Null means the pool is full and cannot grow, so nothing spawns.
		if (obj == null) return;
		obj.transform.position = asteroid.transform.position;
		obj.transform.rotation = asteroid.transform.rotation;
		obj.SetActive(true);
	}
}
