using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stops physics contact between this object's collider and each listed object's collider.
/// </summary>
public class IgnoreCollision : MonoBehaviour {

    //Objects that the astroid(prefab) will not collide with.
    [Header("Objects that will not collide with this prefab")]
    public List<GameObject> objectsToIgnore;

    // Use this for initialization
    void Start () {

		for (int i = 0; i < objectsToIgnore.Count; i++)
        {
            // Every listed object and this object need a Collider component.
            Physics.IgnoreCollision(objectsToIgnore[i].GetComponent<Collider>(), GetComponent<Collider>()); 
        }

    }

}
