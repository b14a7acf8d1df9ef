/*
 * Keeps a reusable set of freeze prefab instances so that callers take an inactive copy instead of
 * creating a new object each time. Awake publishes this instance through the static current field.
 * Start then builds pooledAmount disabled copies under the scene object named "Pooled freeze".
 * GetPooledObject returns the first copy that is inactive in the hierarchy, or creates a new one
 * when willGrow allows it. A copy becomes available again as soon as it is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolerPlayerFreeze : MonoBehaviour {
	
	[Header("Pool prefab")]
    public GameObject poolObject;

    [ReadOnly]
	private List<GameObject> pooledObjects;
	
	public static ObjectPoolerPlayerFreeze current;
	Transform freezePoolParent;

	[TextArea(6,10)]
	public string scriptDescription = "Part 2 of the freeze ray pooling system. This script takes advantage of a technique called 'object pooling'.\n" +
		"This is Unity's recommended way of dynamically creating objects - as opposed to normal instantiation, which is detrimental to performance.\n" +
		"Instantiation at runtime could create memory leaks in the form of garbage collection, which takes up more and more memory over time.\n" +
		"It would also result in stutter as the objects are loaded in and removed from memory.\n" +
		"The workaround is to enable and disable the objects, instead of creating and destroying.\n\n" +
		"Authors:\n" +
		"Alex Sample, S0000000 - Lead programmer";

	[Header("Amount of bullets allocated for pooling")]
    public int pooledAmount = 10;
	
	[Header("Is the pool dynamic?")]
    public bool willGrow = true;
	
	void Awake () 
	{
    	// This is assigned in Awake so that other scripts can reach the pool through current
    	// before any Start runs. The list itself only exists after Start.
    	current = this;
    }

	void Start () 
	{
		// Find returns null if no object in the scene has this exact name, and then the
		// GetComponent call throws.
		freezePoolParent = GameObject.Find("Pooled freeze").GetComponent<Transform> ();

		pooledObjects = new List<GameObject> ();
		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject freeze = (GameObject)Instantiate (poolObject);
			freeze.transform.parent = freezePoolParent;
			freeze.SetActive (false);
			pooledObjects.Add (freeze);
		}
	}

	public GameObject GetPooledObject()
	{
		// This is a linear scan that returns the earliest inactive copy. With 10 copies where
		// copies 0 and 1 are active, copy 2 is returned.
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects [i].activeInHierarchy)
			{
				return pooledObjects [i];
			}
		}
		// A copy created here is added while still active, unlike the ones made in Start. Until
		// something disables it, later scans skip it.
		if (willGrow) 
		{
			GameObject freeze = (GameObject)Instantiate (poolObject);
			pooledObjects.Add (freeze);
			freeze.transform.parent = freezePoolParent;
			return freeze;
		}

		// This is reached only when every copy is active and the pool may not grow, so callers
		// must handle null.
		return null;
	}
}
