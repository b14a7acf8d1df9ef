using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PART 2
/// This script takes advantage of a technique called 'object pooling'.
/// This is Unity's recommended way of dynamically creating objects - as opposed to normal instantiation, which is detrimental to performance.
/// Instantiation at runtime could create memory leaks in the form of garbage collection, which takes up more and more memory over time.
/// It would also result in stutter as the objects are loaded in and removed from memory.
/// The workaround is to enable and disable the objects, instead of creating and destroying.
/// </summary>

/// <summary>
/// This script handles the creation of the pool. It has very few dependencies to other scripts, and it's a fairly simple uncomplicated system.
/// </summary>

public class ObjectPoolerPlayerBullet : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the Inspector. Each bullet, whether made at startup or when the pool
    /// grows, is a copy of this prefab.
    /// </summary>
    [Header ("Pool prefab")]
    public GameObject poolObject;

    // All objects in the pool
    [ReadOnly]
    private List<GameObject> pooledObjects;

    // Object that can be accessed by other scripts
    public static ObjectPoolerPlayerBullet current;

    // Object needed for parenting
    private Transform bulletPoolParent;

    [TextArea(6, 10)]
    public string scriptDescription = "Part 2 of the bullet pooling system. This script takes advantage of a technique called 'object pooling'.\n" +
        "This is Unity's recommended way of dynamically creating objects - as opposed to normal instantiation, which is detrimental to performance.\n" +
        "Instantiation at runtime could create memory leaks in the form of garbage collection, which takes up more and more memory over time.\n" +
        "It would also result in stutter as the objects are loaded in and removed from memory.\n" +
        "The workaround is to enable and disable the objects, instead of creating and destroying.\n" +
        "\n" +
        "Authors:\n" +
        "Alex Sample, X0000000 - Lead programmer";

    // Amount of objects in the pool. Is set to 20 by default
    [Header("Amount of bullets allocated for pooling")]
    public int pooledAmount = 20;

    // If the pooled amount is reached and another instantiation is required, after all objects have been disabled, the bool gives the ability to stop all instatiation.
    // Leave at true for use in this project
    [Header ("Is the pool dynamic?")]
    public bool willGrow = true;

    /// <summary>
    /// Set in Awake so other scripts can reach the pool from their own Start; if several instances
    /// exist, the last one to wake wins. The list is only filled in Start, so GetPooledObject must
    /// not run before this Start has.
    /// </summary>
    private void Awake()
    {
        // Declare object as public variable
        current = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Find the parent object in the scene using Find() and grab it's Transform component
        bulletPoolParent = GameObject.Find("Pooled bullets").GetComponent<Transform>();

        // Declare new list
        pooledObjects = new List<GameObject>();

        // Loop however many times the parent pooled amount is set to
        for (int i = 0; i < pooledAmount; i++)
        {
            // Set object and instantiate
            GameObject obj = Instantiate(poolObject);

            // Set object parent as predefined pooling parent - to keep the Hierarchy school like
            obj.transform.parent = bulletPoolParent;

            // Disable the object immediately
            obj.SetActive(false);

            // Add the new object to the list
            pooledObjects.Add(obj);
        }
    }

    // GetPooledObject returns the available object from the pool
    # region GetPooledObject - THIS IS THE METHOD WE ARE INTERESTED IN
    public GameObject GetPooledObject()
    {
        // Choose an appropriate object based on inactivity from the pool
        for (int i = 0; i < pooledObjects.Count; i++)
        {          
            // If the object is inactive
            if (!pooledObjects[i].activeInHierarchy)
            {
                // Return this object for use in another script
                return pooledObjects[i];
            }
        }

        // If inactive object not found, check if the pool is dynamic (more objects can be instantiated when required)
        // Leave this bool 'true' for use within the scope of this project
        if (willGrow)
        {
            // Spawn more objects and parent them as desired
            GameObject obj = (GameObject)Instantiate(poolObject);
            // A grown bullet is returned still active, unlike the startup ones, and stays in the
            // list from then on. A bullet counts as free only while it is inactive in the
            // hierarchy, so it stays taken until the caller disables it. With 20 pooled and all 20
            // in use, the 21st request makes a bullet and the list grows to 21. If the "Pooled
            // bullets" parent were inactive, every bullet would look free.
            pooledObjects.Add(obj);
            // Uses the parent found by name in Start, so grown bullets sit under the same object
            // as the startup ones.
            obj.transform.parent = bulletPoolParent;

            // Return the object for use in another script
            return obj;
        }

        // If inactive object not found and pool static, return nothing (null)
        return null;
    }
    # endregion
}
