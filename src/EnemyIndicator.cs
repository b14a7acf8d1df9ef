using System.Collections.Generic;
using UnityEngine;

// This script manages all equipment with indicators attached
public class EnemyIndicator : MonoBehaviour
{
    // Variables
    public float angleBetween;                                  // The angle between the indicator arrow and the player ship
    public GameObject indicatorGO;                              // This variable stores the indicator prefab that is used then the growing class is spawned
    public bool willGrow;                                       // Will the indicator list grow?
    public int ID;                                              // This ID controls assinging of different enemies towards the same indicator
    private int lastID;                                         // The last new ID given out; it never goes down, so a new ID is never a live enemy's
    private Transform IndicatorsPoolParent;                     // This variable stores the transform from Pooled Indicators gameobject.
    public static EnemyIndicator current;                       // This is a singleton object of the EnemyIndicator - used when reading the current class from other scripts
    public EnableIndicators enableIndicator;                    // Shortcut to the class EnableIndicator

    public List<Transform> enemiesList = new List<Transform>();
    public List<GameObject> indicatorsList = new List<GameObject>();

    // Built in Unity functions
    private void Awake()
    {
        // This sets the "singleton"
        current = this;
    }
    /// <summary>
    /// Creates 15 inactive indicators up front; GetPooledObject adds more only when willGrow is
    /// set.
    /// </summary>
    void Start()
    {
        // Assigns the pooled objects into the component transform
        IndicatorsPoolParent = GameObject.Find("Pooled indicators").GetComponent<Transform>();

        // Sets how many objects we want to keep in the pool.
        for (int i = 0; i < 15; i++)
        {
            // This instantiate the indicator based on the prefab attached. It is then attached to the Pooled indicators gameobject, and then disable
            // the indicator gameobject.
            GameObject PooledObject = Instantiate(indicatorGO);
            indicatorsList.Add(PooledObject);
            // Setting transform.parent keeps the world position; the indicator moves next to the
            // ship on its first Update.
            PooledObject.transform.parent = IndicatorsPoolParent;
            PooledObject.SetActive(false);
        }

        // Finds the game manager
        enableIndicator = GameObject.Find("GameManager").GetComponent<EnableIndicators>();
    }
    void Update()
    {

    }
    
    // This directive assigns a ID to the enemy and spawns the indicator
    public void CreateIndicator(Transform enemy)
    {
        // Add's enemies to the enemy list
        enemiesList.Add(enemy);


        // Based on the not-used indicators - search for the lowest unussed indcator id
        ReturnNotUsedIDs();


        // If the ID isn't 0 - give the enemy that ID.
       if(ID != 0)
        {
            // Set the Enemy ID to be equal to the indicator's ID
            enemy.gameObject.GetComponent<EnemyType1>().ID = ID;
        } else // If the ID equals 0 - give the enemy a new ID
        {
            // Assigns the enemies an ID
            enemy.gameObject.GetComponent<EnemyType1>().ID = ++lastID;
        }
        // Spawns the indicator object
        enableIndicator.Spawn(enemy);
    }

    // This directive Removes the spawned indicator
    public void RemoveIndicator(int ID)
    {
            // Removes each enemy's indicator based on the the enemyIndicator's id
            // Walks the list from its end, so no enemy is skipped when one is removed
            for (int j = enemiesList.Count - 1; j >= 0; j--)
            {
                // If the current Enemy's ID is equal to the passed ID - remove the enemy
                if (enemiesList[j].gameObject.GetComponent<EnemyType1>().ID == ID)
                {
                    // Removes the enemy from the enemy's list
                    enemiesList.Remove(enemiesList[j]);
                }
            }


        // Disables the indicator object based on the enemyIndicator's id
        for (int i = 0; i < indicatorsList.Count; i++)
        {
            // Checks if the current indicator's ID is the same as the id given to the function
            if (indicatorsList[i].gameObject.GetComponent<Indicator>().TargetID == ID)
            {
                // Disables the indicator so it can be returned to the pool
                indicatorsList[i].SetActive(false);
            }
        }
    }

    // This directive gets in active indicator objects in the indicator list
    public GameObject GetPooledObject()
    {
        // Iterate the pooled objects
        for (int i = 0; i < indicatorsList.Count; i++)
        {
            // Checks if the object isn't active
            if (!indicatorsList[i].activeInHierarchy)
            {
                // Returns the pooled object
                return indicatorsList[i];
            }
        }

        // Checks if the indicator list can grow
        if (willGrow)
        {
            // Instantiate / spawn new indicators if we are allowed to grow the list
            GameObject obj = Instantiate(indicatorGO);
            // A grown object stays in the list for later reuse; it is returned inactive and the
            // caller activates it.
            indicatorsList.Add(obj);      // Adds the instantiated object to the list
            obj.transform.parent = IndicatorsPoolParent;
            obj.SetActive(false);
            return obj;
        }

        // If not return null (nothing)
        return null;
    }

    // This directive returns a not used indicator id
    public void ReturnNotUsedIDs()
    {
        // No inactive indicator leaves the ID at 0, so the enemy gets a new one
        ID = 0;
        // Iterate the list
        for(int i = 0; i < indicatorsList.Count; i++)
        {
            // If the indicator is not active - Set the indicator ID to the the unussed indicator's ID
            if(!indicatorsList[i].activeInHierarchy)
            {
                // This reuses the TargetID still stored on the first inactive indicator. A fresh
                // pool object's ID is whatever the prefab holds.
                ID = indicatorsList[i].GetComponent<Indicator>().TargetID;
                break;
            }
        }
    }
}
