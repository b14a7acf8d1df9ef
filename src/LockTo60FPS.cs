/*
 * Asks the engine to aim for 60 frames per second once this object starts.
 */
using UnityEngine;

public class LockTo60FPS : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 60;
    }
}
