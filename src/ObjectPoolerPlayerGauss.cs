/*
 * Pools gauss projectile instances so that they can be reused rather than created and destroyed.
 * Awake exposes this instance as current. Start creates pooledAmount disabled copies parented
 * under the scene object "Pooled gauss". GetPooledObject hands out the first copy that is inactive
 * in the hierarchy, and appends a new one when nothing is free and willGrow is set. Deactivating a
 * copy is what makes it reusable.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolerPlayerGauss : MonoBehaviour {
	
	[Header("Pool prefab")]
    public GameObject poolObject;

    [ReadOnly]
	private List<GameObject> pooledObjects;
	
	public static ObjectPoolerPlayerGauss current;
	Transform gaussPoolParent;

	[TextArea(6,10)]
	public string scriptDescription = "Part 2 of the guass pooling system. This script takes advantage of a technique called 'object pooling'.\n" +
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
    	// Because this is set in Awake, current is valid before any Start runs. GetPooledObject
    	// still needs this component's Start to have created the list.
    	current = this;
    }

	void Start () 
	{
		// The parent is looked up by its exact name. If that object is absent, Find returns null
		// and GetComponent throws.
		gaussPoolParent = GameObject.Find("Pooled gauss").GetComponent<Transform> ();

		pooledObjects = new List<GameObject> ();
		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject gauss = (GameObject)Instantiate (poolObject);
			gauss.transform.parent = gaussPoolParent;
			gauss.SetActive (false);
			pooledObjects.Add (gauss);
		}
	}

	public GameObject GetPooledObject()
	{
		// The scan returns the lowest-indexed copy that is inactive in the hierarchy. For example,
		// with copies 0 to 3 active, copy 4 comes back.
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects [i].activeInHierarchy)
			{
				return pooledObjects [i];
			}
		}
		// A new copy is appended still active, so later scans pass over it until it is disabled.
		if (willGrow) 
		{
			GameObject gauss = (GameObject)Instantiate (poolObject);
			pooledObjects.Add (gauss);
			gauss.transform.parent = gaussPoolParent;
			return gauss;
		}

		// Callers get null when all copies are in use and growth is off.
		return null;
	}
}
