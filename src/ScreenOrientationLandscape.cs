/*
 * Sets the screen to landscape-left orientation when this object starts.
 */
using UnityEngine;

public class ScreenOrientationLandscape : MonoBehaviour
{
    void Start() {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
}
