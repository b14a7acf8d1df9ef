/*
 * An enemy that, after reaching its spawn point, holds an offset from the player instead of flying
 * straight at it. CalculatePosition picks that offset to one side of the ship's facing,
 * MoveFrequency re-picks it at random or after too long, and MoveAI steers toward the player's
 * position plus the offset. Timers adds the move cooldowns and ties score decay to lifeTimer.
 */
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.Serialization;

public class EnemyType2 : EnemyType1
{
    //Adjustables
    [Header("Movement settings")] [Range(3, 20)]
    public int distanceFromPlayer = 3;

    [Range(1, 100)] public int moveFrequency = 100;
    [Range(.1f,10)] public float minTimeBetweenMoves = 1;
    [Range(.1f,10)] public float maxTimeBetweenMoves = 6;

    protected float moveTimer = 0;
    /// <summary>
    /// Zero means not counting; MoveFrequency sets it to 0.01 so that Timers starts adding time.
    /// </summary>
    protected float timeSinceMove = 0;


    protected Vector3 targetPos;

 
    protected override void Start()
    {
        Initialize();
        
        // Needs the controller and target from Initialize, so it must come after it.
        CalculatePosition();
        currentScoreValue = scoreValue;
    }

    protected override void MoveAI()
    {
        
        
        // Here arrival is within 1 unit, not 2.
        if (Vector3.Magnitude(new Vector3(initX, initY, target.transform.position.z) - controller.transform.position) <
            1)
        {
            centered = true;
            canShoot = true;
            ready = true;
        }


        // The step is not normalized, so it scales with the remaining distance: the ship moves
        // fast when far away and slows as it settles in.
        if (centered)
            controller.Move((target.transform.position - controller.transform.position + targetPos) *
                            Time.deltaTime * movementSpeed);
        else
            controller.Move((new Vector3(initX, initY, target.transform.position.z) - controller.transform.position) *
                            Time.deltaTime * movementSpeed);
    }

    private void CalculatePosition()
    {
        // From the player's position we need to move outwards either left or right.
        // We cross product the facing with the view axis to get a perpendicular direction for the target position.

        // However, a left or a right turn is now completely random. It's only either/or.
        
        
        if (Random.Range(0, 2) == 0)
            targetPos = Vector3.Cross(controller.transform.forward, new Vector3(0, 0, -1)) * 20 +
                        Vector3.Normalize(-target.transform.forward) * distanceFromPlayer / 2;
        else
            targetPos = Vector3.Cross(controller.transform.forward, new Vector3(0, 0, -1)) * -20 +
                        Vector3.Normalize(-target.transform.forward) * distanceFromPlayer / 2;

        // Scales the offset to exactly distanceFromPlayer, then drops Z, so the offset stays at
        // the player's depth.
        targetPos = Vector3.Normalize(targetPos) * distanceFromPlayer;
        targetPos = new Vector3(targetPos.x, targetPos.y, 0);
    }

    protected virtual void MoveFrequency()
    {
        if (moveTimer <= 0)
        {
            // Once the cooldown is over, there is a 1 in 200 chance each physics step to pick a
            // new spot.
            var moveRando = Random.Range(0, 200);

            if (moveRando == 0)
            {
                CalculatePosition();
                moveTimer = minTimeBetweenMoves;
                timeSinceMove = .01f;
                moveRando = 1;
            }
        }
        // Past maxTimeBetweenMoves a new spot is picked whatever the roll or the cooldown.
        if (timeSinceMove > maxTimeBetweenMoves)
        {
            CalculatePosition();
            timeSinceMove = .01f;
        }
    }


    protected override void Timers()
    {
        if (shotTimer > 0)
            shotTimer -= Time.deltaTime;

        if (moveTimer > 0)
            moveTimer -= Time.deltaTime;

        if (timeSinceMove > 0)
            timeSinceMove += Time.deltaTime;

        lifeTimer += Time.deltaTime;

        if (currentScoreValue >= scoreValue / 2)
        {
            // Decay is timed by lifeTimer, which is zeroed at each cut, and scoreTimer is not used
            // here.
            if (lifeTimer >= 5)
            {
                currentScoreValue *= 0.95f;

                lifeTimer = 0;
            }
        }
    }
    
    protected override void FixedUpdate()
    {
        if (battleMode)
        {
            TargetPlayer();
            MoveAI();

            if (canShoot)
            {
                if (shotTimer <= 0) ShootPlayer();
            }

            MoveFrequency();
        }

        Timers();

    }
}
