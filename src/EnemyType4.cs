/*
 * An enemy that drifts between random points inset two units from each edge collider, and shoots
 * only while it is not more than one unit past the target in depth. FixedUpdate runs aiming,
 * movement, shooting and MoveFrequency, which picks a new point through AcquireTarget either by
 * chance once the move cooldown is over or outright after maxTimeBetweenMoves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyType4 : EnemyType3
{
    [Header("How long it takes for the unit to move")]
    [Range(50, 200)]
    public int timeToMove;
	
	protected override void Start()
	{
		Initialize();
		AcquireTarget(controller);
		currentScoreValue = scoreValue;
	}
	
	// Unlike EnemyType3, no first pass to the right edge is started: the unit keeps to the inner
	// points that AcquireTarget picks.
	protected override void OnEnable()
	{
		isFrozen = false;
		enemyIndicatorManager.CreateIndicator(transform);
	}
	
	protected override void MoveAI()
	{
		// The step grows with the remaining offset, so the unit slows as it nears targetPos; 10
		// units away with movementSpeed 2 and a 0.02 s step it moves 0.4 units.
		controller.Move((targetPos - controller.transform.position) * Time.deltaTime * movementSpeed);
		controller.Move(new Vector3(0, 0, controller.velocity.z) * Time.deltaTime * movementSpeed);
	}
	
	protected override void AcquireTarget(CharacterController controller)
	{
		targetPos = new Vector3(Random.Range(leftEdgeCollider.position.x+2, rightEdgeCollider.position.x-2), 
								Random.Range(bottomEdgeCollider.position.y+2, topEdgeCollider.position.y-2), 
								target.transform.position.z);
								
		// Target z minus own z below -1 means the unit is more than one unit past the target, so
		// shooting is turned off.
		if(target.transform.position.z - controller.transform.position.z < -1)
			canShoot = false;
		else
			canShoot = true;
			
		ready = true;
	}
	
	protected override void MoveFrequency()
	{
		if(moveTimer <= 0)
		{
			// The int Random.Range excludes its upper bound, so each fixed step has a 1 in
			// timeToMove chance; timeToMove 100 gives 1%.
			int moveWait = Random.Range(0, timeToMove);
			if(moveWait == 0)
			{
				AcquireTarget(controller);
				moveTimer = minTimeBetweenMoves;
				timeSinceMove = 0.01f;
				moveWait = 1;
			}
		}
		// Past maxTimeBetweenMoves a new point is picked regardless of the dice roll or the cooldown.
		if(timeSinceMove > maxTimeBetweenMoves)
		{
			AcquireTarget(controller);
			timeSinceMove = 0.01f;
		}
	}
	
	protected override void FixedUpdate()
	{
		if(battleMode)
		{
			TargetPlayer();
			MoveAI();
			
			if(canShoot && shotTimer <= 0)
				ShootPlayer();
				
			MoveFrequency();
			
			Debug.DrawRay(new Vector3(0,0,0), targetPos);
			
			if(Input.GetKeyDown(KeyCode.G))
			{
				AcquireTarget(controller);
			}
		}
		
		Timers();
	}
}
