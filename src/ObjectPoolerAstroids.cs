/*
 * Pools asteroid objects the same way as the particle pool: Start creates pooledAmount inactive
 * copies under Pooled asteroids. GetPooledObject returns the first inactive one, or a newly
 * created copy when willGrow is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolerAstroids : MonoBehaviour
{
	[Header("Pool prefab")]
	public GameObject poolObject;

	[Header("Amount of Astroids allocated for pooling")]
	public int pooledAmount = 20;
	[Header("Is the pool dynamic?")]
	public bool willGrow = true;
	[ReadOnly]
	List<GameObject> pooledObjects;
	public static ObjectPoolerAstroids current;
	private Transform astroidsPoolParent;

	void Awake()
	{
		current = this;

	}
	void Start()
	{
		astroidsPoolParent = GameObject.Find("Pooled asteroids").GetComponent<Transform>();
		pooledObjects = new List<GameObject>();
		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject astro = Instantiate(poolObject);
			astro.transform.parent = astroidsPoolParent;
			astro.SetActive(false);
			pooledObjects.Add(astro);
		}
	}

	public GameObject GetPooledObject()
	{
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}
		// When every object is active and willGrow is off, null is returned; a grown pool never
		// shrinks.
		if (willGrow)
		{
			GameObject obj = Instantiate(poolObject);
			pooledObjects.Add(obj);
			obj.transform.parent = astroidsPoolParent;
			return obj;
		}

		return null;
	}
}
