/*
 * An enemy that sweeps back and forth between the left and right edge colliders at the player's
 * depth, firing bursts of numberOfShots when it turns and when it takes damage. AcquireTarget
 * flips right and picks a point on the next edge; MoveFrequency calls it once the ship is within 2
 * units of the edge it is heading for. It does not use the base chase or the random single shots.
 */
using System.Collections;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.Serialization;

public class EnemyType3 : EnemyType2
{
    /// <summary>
    /// True means the next AcquireTarget aims at the right edge, so it is false while the ship
    /// heads right.
    /// </summary>
    protected bool right;
    /// <summary>
    /// Set while a burst and its 2 s cooldown run; damage only starts a new burst while this is
    /// false.
    /// </summary>
    private bool currentlyShooting;

    [Header("Number of shots the unit fires each time")] [Range(1, 10)]
    public int numberOfShots;

    [Header("How fast is the burst")] [Range(.01f, .5f)]
    public float shotInterval;


    protected override void Start()
    {
        Initialize();

        AcquireTarget(controller);
        // After one second this replaces the first edge point with one on the right edge, whose Y
        // range is not inset by 2.
        StartCoroutine(SetNewMoveTarget());
        currentScoreValue = scoreValue;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Runs on each re-enable of the pooled ship; the one-second wait lets Start's Initialize
        // fill the edge and player references on the first enable.
        StartCoroutine(SetNewMoveTarget());
    }

    protected override void MoveAI()
    {
        // The direction is normalized, so the ship moves at a constant speed toward the edge
        // point.
        controller.Move(Vector3.Normalize(targetPos - controller.transform.position) *
                        Time.deltaTime * movementSpeed);


        controller.Move(new Vector3(0, 0, controller.velocity.z) * Time.deltaTime * movementSpeed);
    }

    protected virtual void AcquireTarget(CharacterController controller)
    {
        if (right)
        {
            targetPos = new Vector3(rightEdgeCollider.position.x,
                Random.Range(bottomEdgeCollider.position.y + 2, topEdgeCollider.position.y - 2),
                target.transform.position.z);
            right = false;
        }
        else
        {
            targetPos = new Vector3(leftEdgeCollider.position.x,
                Random.Range(bottomEdgeCollider.position.y + 2, topEdgeCollider.position.y - 2),
                target.transform.position.z);
            right = true;
        }

        //Can shoot if player is at a forward z axis:
        if (target.transform.position.z - controller.transform.position.z < -1)
            canShoot = false;
        else
            canShoot = true;

        ready = true;
    }

    protected override void MoveFrequency()
    {
        // Within 2 units of the edge it is heading for, the ship picks the opposite edge and may
        // fire a burst; right is false while it heads right.
        if (controller.transform.position.x > rightEdgeCollider.position.x - 2 && !right)
        {
            AcquireTarget(controller);
            // Bursts started at an edge do not check currentlyShooting.
            if (canShoot) StartCoroutine(shootingInterval(shotInterval));
        }

        if (controller.transform.position.x < leftEdgeCollider.position.x + 2 && right)
        {
            AcquireTarget(controller);
            if (canShoot) StartCoroutine(shootingInterval(shotInterval));
        }
    }

    public override void takeDamage(float damage)
    {
        base.takeDamage(damage);

        if (!currentlyShooting)
            StartCoroutine(shootingInterval(shotInterval));
    }

    protected override void FixedUpdate()
    {
        if (battleMode)
        {
            TargetPlayer();
            MoveAI();
            MoveFrequency();

            // The G key forces a new edge target.
            if (Input.GetKeyDown(KeyCode.G)) AcquireTarget(controller);
        }

        Timers();
    }

    private IEnumerator shootingInterval(float intervalTime)
    {
        // A burst happens only when the player is farther away than shotProximity; otherwise
        // currentlyShooting is left unchanged.
        if ((target.transform.position - transform.position).magnitude > shotProximity)
        {
            currentlyShooting = true;

            //Number of shots in one burst:
            int magSize = 0;
            while (magSize < numberOfShots)
            {
                GetComponent<FireBulletEnemy>().Fire();
                yield return new WaitForSeconds(intervalTime);
                magSize++;
            }

            // Example: 3 shots at a 0.1 s interval keep currentlyShooting true for about 2.3 s.
            yield return new WaitForSeconds(2);
            currentlyShooting = false;
        }
    }

    private IEnumerator SetNewMoveTarget()
    {
        yield return new WaitForSeconds(1);
        targetPos = new Vector3(rightEdgeCollider.position.x,
            Random.Range(bottomEdgeCollider.position.y, topEdgeCollider.position.y),
            target.transform.position.z);
        right = false;
    }
}
