/*
 * Holds reusable enemy bullets. Start fills pooledObjects with pooledAmount inactive prefab copies
 * parented to the scene object "Pooled bullets". GetPooledObject returns the first inactive
 * bullet, adds a fresh one when all are busy and willGrow is true, or returns null otherwise.
 * Callers reach it through the static current, and a bullet goes back to the pool by deactivating
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolerEnemyBullet : MonoBehaviour 
{
	[TextArea(6,10)]
	public string scriptDescription = "Part 2 of the enemy bullet pooling system. This script takes advantage of a technique called 'object pooling'.\n" +
		"This is Unity's recommended way of dynamically creating objects - as opposed to normal instantiation, which is detrimental to performance.\n" +
		"Instantiation at runtime could create memory leaks in the form of garbage collection, which takes up more and more memory over time.\n" +
		"It would also result in stutter as the objects are loaded in and removed from memory.\n" +
		"The workaround is to enable and disable the objects, instead of creating and destroying.\n\nAuthors:\nJordan Vale, X0000000 - Lead programmer";

	[Header ("Pool prefab")]
	public GameObject poolObject;

	[Header ("Amount of bullets allocated for pooling")]
	public int pooledAmount = 20;

	[Header ("Is the pool dynamic?")]
	public bool willGrow = true;

	[ReadOnly]
	public List<GameObject> pooledObjects;
	/// <summary>
	/// Set in Awake so it exists before any script's Start asks for a bullet.
	/// </summary>
	public static ObjectPoolerEnemyBullet current;
	Transform bulletPoolParent;

	void Awake()
	{
		current = this;
	}

	void Start () 
	{
		bulletPoolParent = GameObject.Find ("Pooled bullets").GetComponent<Transform>();
		pooledObjects = new List<GameObject> ();
		for (int i = 0; i < pooledAmount; i++) 
		{
			GameObject bullet = (GameObject) Instantiate (poolObject);
			bullet.transform.parent = bulletPoolParent;
			bullet.SetActive (false);
			pooledObjects.Add (bullet);
		}
	}

	public GameObject GetPooledObject()
	{
		// Activity is read with activeInHierarchy, so a bullet also counts as busy only while the
		// "Pooled bullets" parent is active.
		for (int i = 0; i < pooledObjects.Count; i++) 
		{
			if (!pooledObjects[i].activeInHierarchy) 
			{
				return pooledObjects[i];
			}
		}
		if (willGrow) 
		{
			// With 20 bullets all in flight, this adds a 21st; the pool never shrinks.
			GameObject bullet = (GameObject)Instantiate (poolObject);
			pooledObjects.Add (bullet);
			bullet.transform.parent = bulletPoolParent;
			return bullet;
		}
		return null;
	}

}
