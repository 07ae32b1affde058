/*
 * Drives a wandering animal or Bigfoot on a fixed-step timer. Each FixedUpdate counts up
 * aiStateCounter, and when it passes aiStateCounterLength a new steering mode, movingType and
 * timer length are rolled, with odds set by npcType. Only movingType 0 moves the Rigidbody2D.
 * Between rolls, the heading drifts, bounces off a 6.4 by 4.8 rectangle and off collisions, and
 * also sets the animator's facing direction. While spooked is true, speed is tripled, and this
 * class clears the flag after 100 ticks.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class LandNPCAI : MonoBehaviour
{
    public Animator anim;

    private Rigidbody2D rb;

    /// <summary>
    /// 0 holds the heading, 1 adds and 2 subtracts up to half a degree per moving tick; rolled as
    /// 0–2.
    /// </summary>
    public int aiState;
    public int aiStateCounter;
    public int aiStateCounterLength = 300;

    public int facingDirection; // 0 up, 1 down, 2 left, 3 right
    public int animationState;

    public float movingDirectionAngle;
    public Vector2 movementAngleV2;
    /// <summary>
    /// Cooldown that stops an animal still outside the rectangle after a bounce from being flipped
    /// back every tick.
    /// </summary>
    private int counterJustHitBoundary;

    private float movementSpeed = 10;
    private float turningSpeed = .3f;

    public PlayerController PlayerControllerReference;
    public bool spooked;
    public int spookedCounter;
    /// <summary>
    /// 0 is the only value that moves the body; 5 and 10 hold it still and are passed to the
    /// animator.
    /// </summary>
    public int movingType = 0;

    public bool bigFootHasBeenSpooked = false;

    public enum npcType
    {
        Rabbit,
        Squirrel,
        Elk,
        BirdFlock,
        Bigfoot
    }
    public npcType type;

    private int hitLandCounter;
    private int hitLandCounterLength = 20;

    public float spookedSpeedMultiplier = 3;

    private void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
        // The int overload of Random.Range excludes its upper bound, so the starting heading is a
        // whole degree from 0 to 359.
        movingDirectionAngle = Random.Range(0, 360);

        if (type.Equals(npcType.Squirrel))
        {
            movementSpeed = 13;
        }
        else if (type.Equals(npcType.Bigfoot))
        {
            movementSpeed = 11;
            // Bigfoot starts standing still with a short 100–149 tick timer.
            movingType = 10;
            aiStateCounterLength = Random.Range(100, 150);
            facingDirection = 3;
        }
    }


    private void FixedUpdate()
    {
        hitLandCounter += 1;
        aiStateCounter += 1;
        if (aiStateCounter > aiStateCounterLength)
        {
            // With exclusive upper bounds this gives aiState 0–2, animationState 0–1 and a length
            // of 300–399, unless a type branch below replaces it. Rabbit has no branch, so it
            // keeps movingType 0 and always moves.
            aiState = Random.Range(0, 3);
            aiStateCounter = 0;
            animationState = Random.Range(0, 2);
            aiStateCounterLength = Random.Range(300, 400);
            if (type.Equals(npcType.Squirrel))
            {
                // Squirrel and Elk share these odds: a third each for holding still 100–149 ticks
                // (10), holding still 175–184 ticks (5), or moving for 300–399 ticks.
                int tempRandomNum = Random.Range(0, 3);
                if (tempRandomNum == 0)
                {
                    movingType = 10;
                    aiStateCounterLength = Random.Range(100, 150);
                }
                else if (tempRandomNum == 1)
                {
                    movingType = 5;
                    aiStateCounterLength = Random.Range(175, 185);
                }
                else
                {
                    movingType = 0;
                }
            }
            else if (type.Equals(npcType.Bigfoot))
            {
                // Until bigFootHasBeenSpooked is true, Bigfoot only rolls 10 and stays put.
                // Afterwards, rolls 2 and 3 both move, so it walks half the time, for 205–284
                // ticks.
                if (bigFootHasBeenSpooked)
                {
                    int tempRandomNum = Random.Range(0, 4);
                    if (tempRandomNum == 0)
                    {
                        movingType = 10;
                        aiStateCounterLength = Random.Range(100, 150);
                    }
                    else if (tempRandomNum == 1)
                    {
                        movingType = 5;
                        aiStateCounterLength = Random.Range(175, 185);
                    }
                    else
                    {
                        movingType = 0;
                        aiStateCounterLength = Random.Range(205, 285);
                    }
                }
                else
                {
                    movingType = 10;
                    aiStateCounterLength = Random.Range(100, 150);
                }
            }
            else if (type.Equals(npcType.Elk))
            {
                int tempRandomNum = Random.Range(0, 3);
                if (tempRandomNum == 0)
                {
                    movingType = 10;
                    aiStateCounterLength = Random.Range(100, 150);
                }
                else if (tempRandomNum == 1)
                {
                    movingType = 5;
                    aiStateCounterLength = Random.Range(175, 185);
                }
                else
                {
                    movingType = 0;
                }
            }
            else if (type.Equals(npcType.BirdFlock))
            {
                // Birds keep the 300–399 length and either move or stop as movingType 5, with even
                // odds.
                int tempRandomNum = Random.Range(0, 2);
                if (tempRandomNum == 0)
                {
                    movingType = 0;
                }
                else if (tempRandomNum == 1)
                {
                    movingType = 5;
                }
            }
            // The animator is told the moving type only here, on a reroll.
            anim.SetInteger("movingType", movingType);
        }

        if (movingType == 0)
        {
            if (aiState == 0)
            {

            }
            else if (aiState == 1)
            {
                movingDirectionAngle += Random.Range(0f, .5f);
            }
            else if (aiState == 2)
            {
                movingDirectionAngle -= Random.Range(0f, .5f);
            }

            counterJustHitBoundary += 1;
            // At least 101 moving ticks pass between bounces. Each check tests one wall in the
            // order left, right, bottom, top, then reverses the heading and nudges the body 0.2
            // inward.
            if (counterJustHitBoundary > 100)
            {
                if (transform.position.x <= 0) // left wall
                {
                    movingDirectionAngle += 180;
                    transform.position = new Vector2(transform.position.x + .2f, transform.position.y);
                    counterJustHitBoundary = 0;
                }
                else if (transform.position.x >= 6.4f) // right wall
                {
                    movingDirectionAngle += 180;
                    transform.position = new Vector2(transform.position.x - .2f, transform.position.y);
                    counterJustHitBoundary = 0;
                }
                else if (transform.position.y <= 0) // bottom wall
                {
                    movingDirectionAngle += 180;
                    transform.position = new Vector2(transform.position.x, transform.position.y + .2f);
                    counterJustHitBoundary = 0;
                }
                else if (transform.position.y >= 4.8f) // top wall
                {
                    movingDirectionAngle += 180;
                    transform.position = new Vector2(transform.position.x, transform.position.y - .2f);
                    counterJustHitBoundary = 0;
                }
            }
        }

        if (spooked)
        {
            spookedCounter += 1;
            // The counter reaches 101 on the 101st tick after spooked became true, which clears
            // the flag before velocity is set, so tripled speed lasts 100 ticks.
            if (spookedCounter > 100)
            {
                spookedCounter = 0;
                spooked = false;
            }
        }

        // Adding 90 degrees makes angle 0 point up: angle 0 gives (0, 1) and angle 90 gives (-1,
        // 0). The angle is never wrapped, which cos and sin tolerate.
        movementAngleV2 = new Vector2((float)Math.Cos(((movingDirectionAngle + 90) * (Math.PI / 180))), (float)Math.Sin(((movingDirectionAngle + 90) * (Math.PI / 180))));

        if (movingType == 0)
        {
            if (spooked)
            {
                // Speed is scaled by fixedDeltaTime, so with speed 10 and a 0.02 s step the animal
                // moves 0.2 units per second, or 0.6 when spooked.
                rb.velocity = (movementAngleV2 * (movementSpeed * spookedSpeedMultiplier)) * Time.fixedDeltaTime;
            }
            else
            {
                rb.velocity = (movementAngleV2 * movementSpeed) * Time.fixedDeltaTime;
            }
        }
        else
        {
            rb.velocity = new Vector2(0, 0);
        }

        // animation facing direction change
        if (movementAngleV2.x > .45f)
        {
            facingDirection = 3;
        }
        else if (movementAngleV2.x < -.45f)
        {
            facingDirection = 2;
        }
        else if (movementAngleV2.y > 0)
        {
            facingDirection = 0;
        }
        else if (movementAngleV2.y < -0)
        {
            facingDirection = 1;
        }
        // From the heading above, |x| over 0.45 (more than about 27 degrees off vertical) faces
        // sideways. Otherwise |y| is at least about 0.89, so up or down always wins, and facing
        // updates even while stopped.
        anim.SetInteger("facingDirection", facingDirection);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // A 20-tick cooldown keeps one contact from reversing the animal repeatedly. The turn is
        // 155–204 degrees, roughly a reversal with some spread.
        if (hitLandCounter > hitLandCounterLength)
        {
            movingDirectionAngle += Random.Range(155, 205);
            hitLandCounter = 0;
            // Bigfoot is destroyed on touching an object whose name contains "Area Boundary", but
            // only when the cooldown let this collision through.
            if (type.Equals(npcType.Bigfoot) && col.gameObject.name.Contains("Area Boundary"))
            {
                Destroy(gameObject);
            }
        }
    }
}
