/*
 * Keeps the device screen from dimming or sleeping when idle once this object starts.
 */
using UnityEngine;

public class NeverDimScreen : MonoBehaviour
{
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
