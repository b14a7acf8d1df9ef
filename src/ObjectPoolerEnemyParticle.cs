/*
 * A pool of reusable particle objects. Awake publishes the instance through the static current
 * field, and Start pre-creates pooledAmount inactive copies of poolObject under the scene object
 * named "Pooled particles". GetPooledObject hands out the first inactive copy, which the caller
 * positions and activates; deactivating it later makes it free again. When every copy is in use
 * the pool grows by one if willGrow is set, and otherwise returns null, which the callers shown
 * treat as skipping the effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolerEnemyParticle : MonoBehaviour
{
    [Header("Pool prefab")]
    public GameObject poolObject;
    [Header("Amount of bullets allocated for pooling")]
    public int pooledAmount = 10;
    [Header("Is the pool dynamic?")]
    public bool willGrow = true;

    [ReadOnly]
    private List<GameObject> pooledObjects;
    public static ObjectPoolerEnemyParticle current;
    private Transform particlePoolParent;

    [TextArea(6, 10)]
    public string scriptDescription = "Part 2 of the enemy pooling system. This script takes advantage of a technique called 'object pooling'."
                                    + "\nThis is Unity's recommended way of dynamically creating objects - as opposed to normal instantiation, which is detrimental to performance."
                                    + "\nInstantiation at runtime could create memory leaks in the form of garbage collection, which takes up more and more memory over time."
                                    + "\nIt would also result in stutter as the objects are loaded in and removed from memory."
                                    + "\nThe workaround is to enable and disable the objects, instead of creating and destroying."
                                    + "\n\nAuthors:\nSam Example, S0000000 - Lead programmer";

    void Awake()
    {
        // If several instances exist, the last one to wake is the one callers reach through
        // current.
        current = this;
    }

    void Start()
    {
        particlePoolParent = GameObject.Find("Pooled particles").GetComponent<Transform>();
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = (GameObject)Instantiate(poolObject);
            obj.transform.parent = particlePoolParent;
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // Free means not active in the hierarchy, so a copy returns to the pool as soon as its
            // user deactivates it.
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        if (willGrow)
        {
            GameObject obj = (GameObject)Instantiate(poolObject);
            pooledObjects.Add(obj);
            obj.transform.parent = particlePoolParent;
            return obj;
        }
        return null;
    }
}
