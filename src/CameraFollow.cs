using UnityEngine;

/// <summary>
/// Keeps the camera behind the player and, while the reticule is shown, pulls it partway toward the
/// reticule. It does nothing until GameManager.controlsEnabled is true.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    private float xPos;
    private float yPos;
    private float reticuleDistance;
    private Transform player;
    private Transform reticule;
    private GameManager gameManager;

    [Header("Camera distance"), Range(1, 15)] public int camDistance = 10;
    [Header("Camera speed"), Range(0.1f, 1)] public float camSpeed = 0.2f;
    [Header("Camera resistance"), Range(1, 10)]
    public int cameraResistance = 5; //The higher the number, the harsher the nisture that player and reticule have on the camera

    private void Start()
    {
        player = GameObject.Find("Player").transform;
        reticule = GameObject.Find("PlayerReticule").transform;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private float CalculateReticuleDistance()
    {
        xPos = player.position.x - reticule.position.x;

        // Negating makes xPos its absolute value, so the sway depends on distance and not on side.
        if (xPos < 0) //If the value is negative
        {
            xPos -= xPos * 2;
        }
        xPos *= 0.7f;

        yPos = player.position.y - reticule.position.y;

        if (yPos < 0) //If the value is negative
        {
            yPos -= yPos * 2; 
        }
        // Vertical offset counts about three times as much as horizontal (2 against 0.7). Example:
        // dx=-4, dy=1, resistance 5 gives (2.8+2)/5 = 0.96.
        yPos *= 2;

        return (xPos + yPos) / cameraResistance; //cameraResistance can be used to adjust how much the camera is swayed towards the shooting reticule
    }

    private void PositionCamera()
    {
        if(reticule.gameObject.activeSelf) //If the reticule is visible, i.e. the player is shooting the camera adjusts its position a bit
        {
            // The blend factor is 0.5 divided by the weighted distance, so a reticule close to the
            // ship gives a factor above 1 and Lerp clamps it to the reticule. A distance of zero
            // divides by zero.
            transform.position = Vector3.Lerp(transform.position, Vector3.Lerp(player.position, reticule.position, 0.5f / CalculateReticuleDistance()), camSpeed); //Lerp between the player and reticule slightly
            // Depth is set after the lerp so that the blend never moves the camera off
            // camDistance.
            transform.position = new Vector3(transform.position.x, transform.position.y, player.position.z - camDistance); //Player distance  
        }
        else //If the player is not shooting the camera stays on the player
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(player.position.x, player.position.y, player.position.z - camDistance), camSpeed);         
        }
    }

    private void FixedUpdate()
    {
        if(gameManager.controlsEnabled)
        {
            PositionCamera();
        }
    }
}
