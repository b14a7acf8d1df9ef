/*
 * Keeps a list of particle objects that are reused by switching them on and off rather than
 * created and destroyed for each effect. Start fills the list with pooledAmount inactive copies
 * under the Pooled particles object. GetPooledObject hands out the first inactive one, and creates
 * a new copy only when willGrow is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolerAsteroidParticle : MonoBehaviour
{
	[Header("Pool prefab")]
	public GameObject poolObject;

	[Header("Amount of bullets allocated for pooling")]
	public int pooledAmount = 10;
	[Header("Is the pool dynamic?")]
	public bool willGrow = true;
	[ReadOnly]
	List<GameObject> pooledObjects;
	public static ObjectPoolerAsteroidParticle current;
	private Transform particlePoolParent;
	[TextArea(6,10)]
	public string scriptDescription = "Part 2 of the enemy pooling system. This script takes advantage of a technique called 'object pooling'.\n"+
		"This is Unity's recommended way of dynamically creating objects - as opposed to normal instantiation, which is detrimental to performance.\n"+
		"Instantiation at runtime could create memory leaks in the form of garbage collection, which takes up more and more memory over time.\n" +
		"It would also result in stutter as the objects are loaded in and removed from memory.\n" +
		"The workaround is to enable and disable the objects, instead of creating and destroying.\n" + 
    	"\nAuthors:\nAlex Sample, S0000000 - Lead programmer";
	void Awake()
	{
		// Set in Awake so other scripts can reach the pool through current from their own Start.
		current = this;

	}
	void Start()
	{
		particlePoolParent = GameObject.Find("Pooled particles").GetComponent<Transform>();
		pooledObjects = new List<GameObject>();
		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject particle = Instantiate(poolObject);
			particle.transform.parent = particlePoolParent;
			particle.SetActive(false);
			pooledObjects.Add(particle);
		}
	}

	public GameObject GetPooledObject()
	{
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects[i].activeInHierarchy)
			{
				// The object is returned still inactive, so the caller must activate it before the
				// next request or the same object comes back.
				return pooledObjects[i];
			}
		}
		if (willGrow)
		{
			GameObject obj = Instantiate(poolObject);
			pooledObjects.Add(obj);
			obj.transform.parent = particlePoolParent;
			return obj;
		}

		return null;
	}
}
