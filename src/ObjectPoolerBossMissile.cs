/*
 * Keeps a reusable set of boss missiles. Start creates pooledAmount inactive copies of the prefab
 * under the scene object named "Pooled missiles", and GetPooledObject hands out the first inactive
 * one. Other scripts reach the pool through the static current set in Awake, and a missile goes
 * back to the pool simply by being deactivated. When every missile is in use, the list grows by
 * one if willGrow is set; otherwise the call returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolerBossMissile : MonoBehaviour 
{
	[TextArea(6,10)]
	public string scriptDescription = "Part 2 of the boss missile pooling system. This script takes advantage of a technique called 'object pooling'.\n" +
	                                  "This is Unity's recommended way of dynamically creating objects - as opposed to normal instantiation, which is detrimental to performance.\n" +
	                                  "Instantiation at runtime could create memory leaks in the form of garbage collection, which takes up more and more memory over time.\n" +
	                                  "It would also result in stutter as the objects are loaded in and removed from memory.\n" +
	                                  "The workaround is to enable and disable the objects, instead of creating and destroying.\n\nAuthors:\nJordan Vale, X0000000 - Lead programmer";

	[Header ("Pool prefab")]
	public GameObject poolObject;

	[Header ("Amount of missiles allocated for pooling")]
	public int pooledAmount = 5;

	[Header ("Is the pool dynamic?")]
	public bool willGrow = true;

	[ReadOnly]
	public List<GameObject> pooledObjects;
	/// <summary>
	/// Awake assigns this before any Start runs; with two poolers of this type in a scene, the last
	/// one to wake wins.
	/// </summary>
	public static ObjectPoolerBossMissile current;
	Transform missilePoolParent;

	void Awake()
	{
		current = this;
	}

	void Start () 
	{
		missilePoolParent = GameObject.Find ("Pooled missiles").GetComponent<Transform>();
		pooledObjects = new List<GameObject> ();
		for (int i = 0; i < pooledAmount; i++) 
		{
			GameObject missile = (GameObject) Instantiate (poolObject);
			missile.transform.parent = missilePoolParent;
			missile.SetActive (false);
			pooledObjects.Add (missile);
		}
	}

	public GameObject GetPooledObject()
	{
		// A linear scan over all entries: with the default 5 missiles all active, the loop falls
		// through to the growth step.
		for (int i = 0; i < pooledObjects.Count; i++) 
		{
			if (!pooledObjects[i].activeInHierarchy) 
			{
				return pooledObjects[i];
			}
		}
		if (willGrow) 
		{
			// The new missile is not deactivated, so it keeps the prefab's active state; once
			// deactivated later, it is reused like the others.
			GameObject missile = (GameObject)Instantiate (poolObject);
			pooledObjects.Add (missile);
			missile.transform.parent = missilePoolParent;
			return missile;
		}
		return null;
	}

}
