/*
 * Puts pooled asteroids at four spawn points in turn, with a random size, a velocity that depends
 * on the point, and a random spin. Spawn advances the point index, takes an asteroid from
 * ObjectPoolerAstroids, stops if none is free, and activates it only once it is set up.
 */
using UnityEngine;

public class EnableAstroids : MonoBehaviour
{
    [Header("Array of asteroid spawn points")]
    public Transform[] astroidSpawns = new Transform[4];
    
    [Header("Max speed of asteroids")]
    public int maxSpeed = 5;

    /// <summary>
    /// Starts at 1, so the first Spawn call uses point 2 and the cycle runs 2, 3, 0, 1.
    /// </summary>
    int selectedSpawn = 1;
    float randomSize = 1;

    public void Start()
    {
    }

    public void Spawn()
    {
        if (selectedSpawn < 3) selectedSpawn++;
        else selectedSpawn = 0;

        GameObject astroid = ObjectPoolerAstroids.current.GetPooledObject();
        if (astroid == null) return;
        astroid.transform.position = astroidSpawns[selectedSpawn].transform.position;
        astroid.transform.rotation = Quaternion.Euler(0, 0, 0);
        // This uniform scale replaces whatever scale the pooled object came back with.
        randomSize = Random.Range(.5f, 1.2f);
        astroid.transform.localScale = new Vector3(randomSize, randomSize, randomSize);

        switch (selectedSpawn)
        {
            case 0:// top
                // Integer Random.Range excludes its upper bound, so with maxSpeed 5 a positive
                // component is 1 to 4.
                astroid.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(1, maxSpeed), Random.Range(-1, -maxSpeed), 0);
                break;
            case 1:// bottom
                astroid.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-1, -maxSpeed), Random.Range(-1, -maxSpeed), 0);
                break;
            case 2:// left
                astroid.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-1, -maxSpeed), Random.Range(1, maxSpeed), 0);
                break;
            case 3:// right
                astroid.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(1, maxSpeed), Random.Range(1, maxSpeed), 0);
                break;

        }
        astroid.GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-3, 3));
        astroid.SetActive(true);
    }

}
