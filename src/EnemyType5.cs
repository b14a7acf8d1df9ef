/*
 * An enemy that sweeps up and down a random column at the target's depth, firing a short burst at
 * each turn and whenever it is hit. swapDirection flips moveTarget between the top and bottom
 * edges and MoveAI steers toward it at constant speed. Hitting another enemy re-rolls the column
 * once until the next turn. DisableShip may drop a pickup, scores the kill, resets the ship and
 * deactivates it, and OnEnable restarts the sweep two seconds after reuse.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class EnemyType5 : EnemyType1
{
    private float xPos;
    private Vector3 moveTarget;
    [Header("How many rounds the unit shoots per interval")]
    [Range(1, 5)]
    public int numberOfRounds;
    [Header("How fast is the burst")]
    [Range(0.01f, 0.5f)]
    public float shotInterval;
    /// <summary>
    /// Latches after one enemy bump so repeated contacts don't keep re-rolling the column;
    /// swapDirection clears it at every turn.
    /// </summary>
    private bool eCol = false;
    /// <summary>
    /// True while moveTarget sits on the top edge; each turn in swapDirection flips it.
    /// </summary>
    private bool isDown = true;
	
	protected override void Start()
	{
		Initialize();
		// The column is inset two units from the side edges, while the vertical target is the edge
		// itself and the turn happens two units short of it.
		xPos = Random.Range(leftEdgeCollider.position.x+2, rightEdgeCollider.position.x-2);
		moveTarget = new Vector3(xPos, topEdgeCollider.position.y, target.position.z);
		currentScoreValue = scoreValue;
	}

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if(hit.gameObject.tag == "Enemy" && eCol == false)
        {
            xPos = Random.Range(leftEdgeCollider.position.x+2, rightEdgeCollider.position.x-2);
            isDown = true;
            moveTarget = new Vector3(xPos, topEdgeCollider.position.y, target.position.z);
            eCol = true;
        }
    }
	
	public override void takeDamage(float damage)
	{
		health -= damage;
		
		// A hit fires back only when no burst is running or cooling down, since shootingInterval
		// holds canShoot false until it ends.
		if(canShoot)
			StartCoroutine(shootingInterval(shotInterval));
		
		if(health > 1)
            StartCoroutine("FlashWhenHit");
		if(health < 1)
		{
			StartCoroutine("DisableShip");
		}
		
	}

    protected override IEnumerator DisableShip()
    {
        // A pickup drops only when this roll comes up 1; the roll's range is the gap between the
        // player's maxShield and the live enemy count, divided by five.
        if(Random.Range(1, (target.GetComponent<PlayerShield>().maxShield - NewWave.arrayOfEnemies.Count) / 5) == 1)
        {
            // The int range yields 1 to 5, so a drop always picks one of the five cases.
            switch(Random.Range(1,6))
            {
                case 1:
                    weaponBoost.SetActive(true);
                    weaponBoost.transform.position = transform.position;
                    break;
                case 2:
                    scoreMultiplier.SetActive(true);
                    scoreMultiplier.transform.position = transform.position;
                    break;
                case 3:
                    damageMultiplier.SetActive(true);
                    damageMultiplier.transform.position = transform.position;
                    break;
                case 4:
                    extraHealth.SetActive(true);
                    extraHealth.transform.position = transform.position;
                    break;
                case 5:
                    armour.SetActive(true);
                    armour.transform.position = transform.position;
                    break;
            }
        }
        
        // With health restored before the first yield, hits landing in the next frames no longer
        // drop it below 1, so DisableShip is not started again.
        health = initHealth; //Important!

        // Each yield of a value waits one frame, so the ship stays active for three more frames
        // before it is scored and disabled.
        yield return health;

        xPos = Random.Range(leftEdgeCollider.position.x+2, rightEdgeCollider.position.x-2);

        yield return xPos;

        moveTarget = new Vector3(xPos, topEdgeCollider.position.y, target.position.z);

        yield return moveTarget;
        
        // The kill pays the base value times the combo multiplier; the reset below keeps the
        // multiplier from compounding on the next life.
        currentScoreValue *= scoreManager.comboMulti;
        scoreManager.EnemyKilled();
        scoreManager.score += currentScoreValue;
        ScoreText();
        enemyIndicatorManager.RemoveIndicator(ID);
		currentScoreValue = scoreValue;

        isDown = true;
        ready = false;
        isColliding = false;
        
        GetComponent<FireParticleEnemy>().Fire();
        movementSpeed = initSpeed;
        shipModel.GetComponent<Renderer>().materials = arrayOfMats;

        gameObject.SetActive(false);
        enemyIndicatorManager.RemoveIndicator(ID);
    }

    protected override void OnEnable()
    {
        isFrozen = false;
        enemyIndicatorManager.CreateIndicator(this.transform);

        // After two seconds a new column is picked across the full width, without the two-unit
        // inset used elsewhere.
        StartCoroutine(SetNewMoveTarget());
    }

    protected override void MoveAI()
    {
        // Normalized, so the speed is movementSpeed per second at any distance.
        controller.Move(Vector3.Normalize(moveTarget - controller.transform.position) * Time.deltaTime * movementSpeed);

        // Once more than one unit past the target in z, the depth target is reset to the target's
        // and shooting stops.
        if(controller.transform.position.z - target.transform.position.z > 1)
        {
            moveTarget.z = target.position.z;
            canShoot = false;
            ready = true;
            controller.Move(new Vector3(0, 0, controller.velocity.z) * Time.deltaTime * movementSpeed);
        }
    }
    
    protected virtual void swapDirection(CharacterController controller)
    {
        // Turns happen two units inside each edge, and the isDown check lets each edge trigger
        // only once per sweep.
        if(controller.transform.position.y < bottomEdgeCollider.position.y+2 && isDown == false)
        {
            moveTarget = new Vector3(xPos, topEdgeCollider.position.y, target.position.z);
            isDown = true;
            StartCoroutine(shootingInterval(shotInterval));
            eCol = false;
        }
        if(controller.transform.position.y > topEdgeCollider.position.y-2  && isDown == true)
        {
            moveTarget = new Vector3(xPos, bottomEdgeCollider.position.y, target.position.z);
            isDown = false;
            StartCoroutine(shootingInterval(shotInterval));
            eCol = false;
        }
    }

    protected override void FixedUpdate()
    {
        if(battleMode)
        {
            TargetPlayer();
            MoveAI();
            swapDirection(controller);
        }
		
		Timers();
    }
	
	IEnumerator shootingInterval(float intervalTime)
	{
        // Nothing fires while the player is within shotProximity. With numberOfRounds 3 and
        // shotInterval 0.1, shots leave at 0, 0.1 and 0.2 s and canShoot returns at 2.3 s.
        if((target.transform.position - transform.position).magnitude > shotProximity)
        {
            canShoot = false;
            for (int i = 0; i < numberOfRounds; i++)
            {
                GetComponent<FireBulletEnemy>().Fire();
                yield return new WaitForSeconds(intervalTime);
            }
			yield return new WaitForSeconds(2);
            canShoot = true;
        }
    }

    IEnumerator SetNewMoveTarget()
    {
        yield return new WaitForSeconds(2);
        xPos = Random.Range(leftEdgeCollider.position.x , rightEdgeCollider.position.x);
        moveTarget = new Vector3(xPos, topEdgeCollider.position.y, target.position.z);
        isDown = true;
    }
}
