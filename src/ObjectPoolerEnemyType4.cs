using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a pool of type 4 enemies built from either the easy or the hard prefab, chosen once in
/// Start.
/// </summary>
public class ObjectPoolerEnemyType4 : MonoBehaviour
{
    [Header("Pool prefab")]
    public GameObject poolObjectEasy;
    public GameObject poolObjectHard;
    List<GameObject> pooledObjects;
    /// <summary>
    /// The latest instance to run Awake becomes current, so a scene should hold only one of these.
    /// </summary>
    public static ObjectPoolerEnemyType4 current;
    private Transform enemy4PoolParent;
    private bool hardMode;

    [TextArea(6, 10)]
    public string scriptDescription = "Part 2 of the enemy pooling system. This script takes advantage of a technique called 'object pooling'.\n" +
                                      "This is Unity's recommended way of dynamically creating objects - as opposed to normal instantiation, which is detrimental to performance.\n" +
                                      "Instantiation at runtime could create memory leaks in the form of garbage collection, which takes up more and more memory over time.\n" +
                                      "It would also result in stutter as the objects are loaded in and removed from memory.\n" +
                                      "The workaround is to enable and disable the objects, instead of creating and destroying.\n\n" +

                                      "Authors:\n" +
                                      "Jordan Sample, S0000000 - Lead programmer";

    [Header("Amount of enemies allocated for pooling")]
    public int pooledAmount = 3;
    [Header("Is the pool dynamic?")]
    public bool willGrow = true;

    void Awake()
    {
        // This is set in Awake so that callers running in Start or later can find the pool.
        current = this;
    }

    void Start()
    {
        //Reference to the game manager so that we know the hard mode staus
        hardMode = GameObject.Find("GameManager").GetComponent<GameManager>().hardMode;
        enemy4PoolParent = GameObject.Find("Pooled enemies").GetComponent<Transform>();

        //Instantiating the pool
        pooledObjects = new List<GameObject>();
        if (hardMode)
        {
            for (int i = 0; i < pooledAmount; i++)
            {
                GameObject obj = Instantiate(poolObjectHard) as GameObject;
                obj.transform.parent = enemy4PoolParent;
                // Pooled enemies start disabled, because an inactive object is what marks it as
                // free.
                obj.SetActive(false);
                pooledObjects.Add(obj);
                // Every pooled enemy is also added to the shared NewWave list.
                NewWave.arrayOfEnemies.Add(obj.transform);                    //Putting all these enemies in a list, so that I can reference them in another script
            }
        }

        else
        {
            for (int j = 0; j < pooledAmount; j++)
            {
                GameObject obj = Instantiate(poolObjectEasy) as GameObject;
                obj.transform.parent = enemy4PoolParent;
                obj.SetActive(false);
                pooledObjects.Add(obj);
                NewWave.arrayOfEnemies.Add(obj.transform);                    //Putting all these enemies in a list, so that I can reference them in another script
            }
        }
    }//void Start()

    /// <summary>
    /// Returns the first inactive enemy, or a new one when all are busy and willGrow is set,
    /// otherwise null.
    /// </summary>
    public GameObject GetPooledObject()
    {
        //Look through the entire pool
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            //Found an available enemy
            if (pooledObjects[i].activeInHierarchy == false)
            {
                // The returned object is still inactive, so the caller must activate it or the
                // next call returns it again.
                return pooledObjects[i];
            }
        }

        //If every enemy in the pool is active, create a new one automatically.
        //Not typically recommended. However, will make the pools grow "on-the-fly" based on spawn frequency
        if (hardMode == true)
        {
            if (willGrow == true)
            {
                // A grown enemy is not disabled, so it is already active when the spawner
                // positions it.
                GameObject obj = Instantiate(poolObjectHard) as GameObject;
                pooledObjects.Add(obj);
                NewWave.arrayOfEnemies.Add(obj.transform);
                obj.transform.parent = enemy4PoolParent;
                return obj;
            }
        }
        else
        {
            if (willGrow == true)
            {
                GameObject obj = Instantiate(poolObjectEasy) as GameObject;
                pooledObjects.Add(obj);
                NewWave.arrayOfEnemies.Add(obj.transform);
                obj.transform.parent = enemy4PoolParent;
                return obj;
            }
        }

        // Reached only when every enemy is active and willGrow is false.
        return null;
    }//GetPooledObject()

}//public class ObjectPoolerEnemyType4 : MonoBehaviour
