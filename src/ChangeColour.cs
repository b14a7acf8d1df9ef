/*
 * Steps this object's material through listOfColours as a coroutine, holding each colour for
 * timeBetweenChange seconds after a one-time timeBeforeStart delay. With loop off, Awake runs one
 * pass. With loop on, Update starts a new pass whenever looped is false, and the coroutine clears
 * looped when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeColour : MonoBehaviour
{
    [Header("Timers")]
    [Range(0f, 10f)]
    public float timeBeforeStart;
    [Range(0f, 10f)]
    public float timeBetweenChange;
    [Header("Colours")]
    public List<Color> listOfColours = new List<Color>();
    /// <summary>
    /// Set after the first delay, so restarted loop passes skip the start wait.
    /// </summary>
    private bool timeBeforeStartDone = false;
    [Header("Does the script loop?")]
    public bool loop = false;
    /// <summary>
    /// True while a looping pass runs.
    /// </summary>
    private bool looped = false;

    IEnumerator ChangeColours()
    {
        //time before the start of playing
        if (timeBeforeStartDone == false)
        {
            yield return new WaitForSeconds(timeBeforeStart);
            timeBeforeStartDone = true;
        }
        // For example, three colours with timeBetweenChange 2 show at 0, 2 and 4 seconds, and the
        // pass ends at 6.
        for (int i = 0; i < listOfColours.Count; i++)
        {
            //access the material of the object and changes it colour
            GetComponent<Renderer>().material.color = listOfColours[i];
            yield return new WaitForSeconds(timeBetweenChange);                   
        }
        // Update starts the next pass on the following frame.
        looped = false;
    }

    void Awake()
    {
        if (loop == false)
        {
            StartCoroutine(ChangeColours());        
        }
    }

    private void Update()
    {
        if (loop == true)
        {
            if (looped == false)
            {
                StartCoroutine(ChangeColours());                
                looped = true;
            }          
        }
    }
}
