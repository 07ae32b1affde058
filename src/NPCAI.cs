/*
 * Drives a wandering NPC with a state machine run on each physics step. Every step advances the
 * counters, re-rolls the state once 300 steps pass, updates the heading, sets a facing code on the
 * Animator and sets the Rigidbody2D velocity for the moving states. States 0–2 walk straight or
 * curve, 3 and 5 stand still, 4 keeps walking, and 10/11 head to fixed points. Collisions turn the
 * heading roughly around, at most once per cooldown.
 */
using UnityEngine;

public class NPCAI : MonoBehaviour {

	private Animator anim;
	public int aiState = 0;
	public int facingDirection = 0;
	public int aiStateCounter = 0;
	private float movementSpeed = 4f;
	private float movingDirectionAngle;
	private Vector2 movementAngleV2;
	private float turningSpeed = 0.3f;
	private Vector2 beaverHouseLocation = new Vector2(3.563f, 2.591f);
	private Vector2 beaverDamLocation = new Vector2(5.104f, 3.198f);
	private Rigidbody2D rb;
	public PlayerController PlayerControllerReference;
	private int hitLandCounterLength = 75;
	private int hitLandCounter = 0;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		rb = GetComponent<Rigidbody2D>();
		PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
		// Integer overload, so the starting heading is a whole degree from 0 to 359.
		movingDirectionAngle = Random.Range(0, 360);
		RandomlyChooseNewAIState();
	}

	void RandomlyChooseNewAIState(){
		aiStateCounter = 0;
		// Integer Range excludes the upper bound, giving 0, 1 or 2.
		aiState = Random.Range(0, 3);
		if(gameObject.name.Contains("Beaver")){
			// Beavers get a 1-in-13 chance of state 3, otherwise a further 1-in-13 chance of state
			// 10 or 11. The -500 start gives those trips 800 steps before the 300-step re-roll.
			if(Random.Range(0, 13) == 0){
				aiState = 3;
			}else{
				if(Random.Range(0, 13) == 0){
					aiState = Random.Range(10, 12);
					aiStateCounter = -500;
				}
			}
		}
		turningSpeed = Random.Range(0.1f, 0.5f);
	}

	void FixedUpdate (){
		hitLandCounter++;
		aiStateCounter++;
		if(aiStateCounter >= 300){
			RandomlyChooseNewAIState();
		}

		if(aiState != 0){
			if(aiState == 1){
				// Turn right
				movingDirectionAngle += turningSpeed;
			}else if(aiState == 2){
				// Turn left
				movingDirectionAngle -= turningSpeed;
			}else if(aiState == 3){
				// State 3 lasts about 30 steps and then becomes state 4.
				if(aiStateCounter > 30){
					aiState = 4;
					aiStateCounter = 0;
				}
			}else if(aiState == 4){
				if(aiStateCounter > 200){
					// After 200 steps a coin flip either keeps state 4 for another 200 steps or
					// leaves it.
					if(Random.Range(0, 2) == 0){
						aiStateCounter = 0;
					}else{
						if(gameObject.name.Contains("Mallard Duck")){
							aiState = 0;
							aiStateCounter = 0;
						}else{
							if(gameObject.name.Contains("Beaver")){
								aiState = 5;
								aiStateCounter = 0;
							}else{
								aiState = 0;
								aiStateCounter = 0;
							}
						}
					}
				}
			}else if(aiState == 5){
				if(aiStateCounter > 30){
					// Pushing the counter past 300 makes the next step re-roll the state.
					aiStateCounter = 1000;
				}
			}else if(aiState == 10){
				// Arriving within 0.3 units ends the trip in state 3.
				if(Vector2.Distance(new Vector2(transform.position.x, transform.position.y), beaverHouseLocation) < 0.3f){
					aiState = 3;
					aiStateCounter = 0;
				}
			}else if(aiState == 11){
				if(Vector2.Distance(new Vector2(transform.position.x, transform.position.y), beaverDamLocation) < 0.3f){
					aiState = 3;
					aiStateCounter = 0;
				}
			}
		}
		
		if(aiState == 10){
			//Move towards beaverHouseLocation
			Vector2 tempAngle = PlayerControllerReference.V2DistanceBetweenTwoVector2s(new Vector2(transform.position.x, transform.position.y), beaverHouseLocation);
			movementAngleV2 = tempAngle.normalized;
		}else if(aiState == 11){
			//Move towards beaverDamLocation
			Vector2 tempAngle = PlayerControllerReference.V2DistanceBetweenTwoVector2s(new Vector2(transform.position.x, transform.position.y), beaverDamLocation);
			movementAngleV2 = tempAngle.normalized;
		}else{
			// The +90 offset makes angle 0 point along +y. For example, 90 degrees gives (-1, 0).
			movementAngleV2 = new Vector2((float)System.Math.Cos((movingDirectionAngle + 90)*(System.Math.PI/180)), (float)System.Math.Sin((movingDirectionAngle + 90)*(System.Math.PI/180)));
		}

		// A horizontal facing wins when |x| exceeds 0.45. A zero vector matches no branch and
		// keeps the previous code.
		if(aiState == 3 || aiState == 5){
			facingDirection = 5;
		}else if(aiState == 4){
			facingDirection = 10;
		}else if(movementAngleV2.x > 0.45f){
			// facing right
			facingDirection = 3;
		}else if(movementAngleV2.x < -0.45f){
			// facing left
			facingDirection = 2;
		}else if(movementAngleV2.y > 0){
			// facing up
			facingDirection = 0;
		}else if(movementAngleV2.y < -0.0f){
			// facing down
			facingDirection = 1;
		}
		anim.SetInteger("facingDirection", facingDirection);

		if(aiState <= 2 || aiState == 4 || aiState == 10 || aiState == 11){
			rb.velocity = new Vector3(movementAngleV2.x, movementAngleV2.y, 0) * movementSpeed * 1.2f * Time.fixedDeltaTime;
			if(aiState == 10 || aiState == 11){
				// Overwrites the line above, so trips move at 2.2 times the base speed instead of
				// 1.2 times.
				rb.velocity = new Vector3(movementAngleV2.x, movementAngleV2.y, 0) * movementSpeed * 2.2f * Time.fixedDeltaTime;
			}
		}
		
	}

	void OnCollisionEnter2D (Collision2D col) {
		// Adds 135–224 degrees, at most once every 75 physics steps.
		if(hitLandCounter > hitLandCounterLength){
			movingDirectionAngle = movingDirectionAngle + Random.Range(135, 225);
			hitLandCounter = 0;
		}
	}
}
