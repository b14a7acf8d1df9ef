/*
 * Spins the object every frame about each axis enabled in the Inspector, at that axis's speed in
 * degrees per second.
 */
using UnityEngine;

public class RotateTheObject : MonoBehaviour
{

    [Header("Rotation axises")]
    public bool axisX = false;
    public bool axisY = false;
    public bool axisZ = true;

    [Header("Rotation speed")]
    [Range(-10.0f, 10.0f)] public float rotationSpeedX = 1.0f;
    [Range(-10.0f, 10.0f)] public float rotationSpeedY = 1.0f;
    [Range(-10.0f, 10.0f)] public float rotationSpeedZ = 1.0f;

    private float rotationX = 0f;
    private float rotationY = 0f;
    private float rotationZ = 0f;


    /// <summary>
    /// The axis flags and speeds are read only here, so later Inspector changes have no effect, and
    /// a disabled axis keeps a rate of zero.
    /// </summary>
    void Start()
    {
        if (axisX)
            rotationX = rotationSpeedX;
        if (axisY)
            rotationY = rotationSpeedY;
        if (axisZ)
            rotationZ = rotationSpeedZ;
    }

    void RotateAsteroidField()
    {
        // Scaling by deltaTime keeps the spin independent of frame rate; at speed 1.0 and 60 fps,
        // each frame adds about 0.0167 degrees.
        transform.Rotate( Time.deltaTime * rotationX, Time.deltaTime * rotationY, Time.deltaTime * rotationZ);
    }
    void Update()
    {

        RotateAsteroidField();
    }


}
