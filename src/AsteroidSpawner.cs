/*
 * Calls Spawn on the EnableAstroids component of this GameObject every asteroidFreq seconds,
 * through a coroutine that restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AsteroidSpawner : MonoBehaviour {

    [Header("How often the asteroids spawn")]
    [Range(1.0f, 10.0f)] public float asteroidFreq = 2.0f;

    void Start()
    {
        StartCoroutine(SpawnAsteroid());
    }

    IEnumerator SpawnAsteroid()
    {
        yield return new WaitForSeconds(asteroidFreq);
        GetComponent<EnableAstroids>().Spawn();
        // Starting a fresh coroutine repeats the cycle, and asteroidFreq is read again at each
        // wait, so changes take effect on the next spawn.
        StartCoroutine(SpawnAsteroid());
    }

}
