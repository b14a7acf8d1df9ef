/*
 * Spins this object on Y every frame unless a touch has landed on it within the last five seconds.
 * A single touch whose raycast hits this object's collider drags it horizontally and restarts that
 * five-second pause.
 */
using UnityEngine;

public class RotateShipControls : MonoBehaviour
{
    [Header("Automatic rotation")]
    [Range(-10, 10)]
    public float rotationSpeedY = 10f;
    private float touchTimer = 0f;

    void TouchControls()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            Ray mouseOver = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(mouseOver.origin, mouseOver.direction, out hit);

            //Horizontal Rotation
            if (hit.collider != null && hit.collider.gameObject == gameObject)
            {
                if (touch.phase == TouchPhase.Moved)
                {
                    // One pixel of horizontal drag turns it one degree, in the opposite sign.
                    transform.Rotate(0f, -touch.deltaPosition.x, 0f);
                }

                // A stationary touch on the object also restarts the pause.
                touchTimer = 5f;
            }
        }

        //Automatic rotation
        if (touchTimer <= 0)
        {
            RotateAutomatically();
        }
    }

    void RotateAutomatically()
    {
        // Scaling by deltaTime makes rotationSpeedY degrees per second.
        GetComponent<Transform>().Rotate(0f, Time.deltaTime * rotationSpeedY, 0f);
    }

    void Timers()
    {
        if (touchTimer > 0)
        {
            // The timer can end slightly below zero, and that still counts as expired.
            touchTimer -= Time.deltaTime;
        }
    }

    private void Update()
    {
        TouchControls();
        Timers();
    }
}
