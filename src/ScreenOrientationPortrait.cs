/*
 * Sets the screen to portrait orientation when this object starts.
 */
using UnityEngine;

public class ScreenOrientationPortrait : MonoBehaviour {



    void Start()
    {
        Screen.orientation = ScreenOrientation.Portrait;
    }


}
