using UnityEngine;

// This script manages the indicator prefab
public class Indicator : MonoBehaviour
{
    // Public Variables
    public Transform TargetTransform;       // A variable to control the target transform
    public float angleBetween;              // A variable to control the angle between the player ship and the target
    public int TargetID;                    // A variable to control the target's ID
    public bool visable;                    // A boolean controling if the target is visable
    public GameObject playerShip;           // A variable to control the player's ship
    public Color A = Color.white;           // A variable for the color A
    public Color B = Color.clear;           // A variable for the color B
    public float speed = 5.0f;              // A variable controling the speed the colors changes in
    private SpriteRenderer spriteRenderer;

    void Start()
    {
        // Get's the players ship and sprite renderer
        playerShip = GameObject.Find("Ship");
        spriteRenderer = GetComponent<SpriteRenderer>();

        // Sets the color to transparant
        spriteRenderer.color = B;
    }

    void Update()
    {
        // Checks if the player is dead
        if (CheckShipStatus(playerShip)) {
            // Rotate to face the target
            RotateToFaceTarget();
        } else
        {
            // Disables the indicator, and keeps the rest of this Update from turning it back on
            gameObject.SetActive(false);
            return;
        }

        // Check if the target is visable first
        if (IsVisibleToCamera(TargetTransform) && CheckEnemyBattleState(TargetTransform))
        {
            // Lerps between transparant and colored
            spriteRenderer.color = Color.Lerp(A, B, Time.time * speed);
            gameObject.SetActive(true);
        }
        else if(!IsVisibleToCamera(TargetTransform) && CheckEnemyBattleState(TargetTransform))
        {
            spriteRenderer.color = Color.Lerp(B, A, Time.time * speed);
        }
        else
        {
            // Stays transparant
            spriteRenderer.color = Color.Lerp(B, B, Time.time * speed);
        }
    }

    // This directive determines if the target is visable
    public bool IsVisibleToCamera(Transform transform)
    {
        // Converts space to x, y.
        Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);

        // z below 0 means the target is behind the camera; without this check it could count as
        // visible.
        return viewPos.x >= 0 && viewPos.y >= 0 && viewPos.x <= 1 && viewPos.y <= 1 && viewPos.z >= 0;
    }

    // This directive Rotates the indicator to face its target
    public void RotateToFaceTarget()
    {
        // Gets the angle between the target and this transform
        angleBetween = Mathf.Atan2(TargetTransform.position.y - playerShip.transform.position.y, TargetTransform.position.x - playerShip.transform.position.x);

        // Calculates the trajectory of the ship.
        float cosAlpha = 1.0f * Mathf.Cos(angleBetween) + playerShip.transform.position.x;
        // Puts the arrow 1 unit from the ship toward the target; for example, a target at angle 0
        // puts the arrow at ship.x + 1, ship.y.
        float sinAlpha = 1.0f * Mathf.Sin(angleBetween) + playerShip.transform.position.y;
        float zAlpha = playerShip.transform.position.z;

        // Sets the trajectory of the ship.
        transform.position = new Vector3(cosAlpha, sinAlpha, zAlpha);

        // Rotates the indicator to face its target
        Vector3 vectorToTarget = TargetTransform.position - transform.position;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        // The +90 degrees matches the sprite's resting direction, so the tip points along the
        // vector to the target.
        transform.rotation = Quaternion.AngleAxis(angle + 90, Vector3.forward);
    }

    // This directive controlls if the target is dead or not
    public bool CheckShipStatus(GameObject ship)
    {
        // Reads the parent, not the ship itself, so an object found as "Ship" with no parent
        // throws here.
        if (!ship.transform.parent.gameObject.activeInHierarchy)
        {
            // Ship is disabled
            return false;
        } else
        {
            return true;
        }
    }

    // This directive controls if the target's enemy battle state has changed to false
    public bool CheckEnemyBattleState(Transform Enemy)
    {
        // Checks the enemy's battle state

        // Checks if the enemy type is 1 -------------------
        if (Enemy.gameObject.name == "EnemyType11(Clone)" || Enemy.gameObject.name == "EnemyType12(Clone)")
        {
            return Enemy.GetComponent<EnemyType1>().ready;
        }
        // Checks if the enemy type is 2 -------------------
        else if (Enemy.gameObject.name == "EnemyType21(Clone)" || Enemy.gameObject.name == "EnemyType22(Clone)")
        {
            return Enemy.GetComponent<EnemyType2>().ready;
        }

        // Checks if the enemy type is 3 -------------------
        else if (Enemy.gameObject.name == "EnemyType31(Clone)" || Enemy.gameObject.name == "EnemyType32(Clone)")
        {
            return Enemy.GetComponent<EnemyType3>().ready;
        }

        // Checks if the enemy type is 4 -------------------
        else if (Enemy.gameObject.name == "EnemyType41(Clone)" || Enemy.gameObject.name == "EnemyType42(Clone)")
        {
            return Enemy.GetComponent<EnemyType4>().ready;
        }

        // Checks if the enemy type is 5 -------------------
        else if (Enemy.gameObject.name == "EnemyType51(Clone)" || Enemy.gameObject.name == "EnemyType52(Clone)")
        {
            return Enemy.GetComponent<EnemyType5>().ready;
        }
        else return false;
    }
}
