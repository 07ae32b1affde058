/*
 * Runs one fish as a counter-driven state machine and rolls its species, weight, rewards, fatigue
 * and fight difficulty. SetFishTypeBasedOnZone picks a species from the player's level, and
 * SetFishStatsBasedOnExisting then needs fishType, fishSize and isTrophy already set. Each physics
 * tick, FixedUpdate advances shared timers, moves to a random Swim or Turn state when the current
 * state's time runs out, and applies that state's motion. A fish that reaches the bait enters
 * SwipeUp, registers itself on the PlayerController if no other fish holds the hook, and then,
 * while Hooked, hops between nearby water spots and drains the player's tension. ChangeAIState
 * writes to the Animator, so Start must have run before it is called.
 */
using UnityEngine;

public class LiveFish : MonoBehaviour
{
    /// <summary>
    /// Used only to index the idle-state array, separately from UnityEngine.Random.
    /// </summary>
    public static System.Random random = new System.Random();
    /// <summary>
    /// Holds Swim (10) and Turn (20). Casting an element to aiStates works because aiStates uses
    /// the same numbers for Swim and Turn.
    /// </summary>
    public static System.Array array_aiStatesIdle = System.Enum.GetValues(typeof(aiStatesIdle));
    public static System.Array array_fishTypes = System.Enum.GetValues(typeof(fishTypes));
    public static System.Array array_fishSizes = System.Enum.GetValues(typeof(fishSizes));

    //sent by AISpawnerController script.
    public bool isTrophy;
    /// <summary>
    /// SetFishTypeBasedOnZone picks from these by level. LakeTrout is chosen only for a trophy fish
    /// on level 1.
    /// </summary>
    public enum fishTypes
    {
        RainbowTrout, CutthroatTrout, BrownTrout, BrookTrout, GoldenTrout, Grayling, WhiteSucker, Whitefish, LakeTrout
    };
    public fishTypes fishType;
    /// <summary>
    /// The code here compares these members with Equals and never uses their numbers.
    /// </summary>
    public enum fishSizes
    {
        Small = 0,
        Medium = 5,
        Large = 10,
    };
    public fishSizes fishSize;
    /// <summary>
    /// Rolled in SetFishStatsBasedOnExisting from the species and size. It sets fatigue and part of
    /// the difficulty.
    /// </summary>
    public int sizeLbs;
    public int sizeOz;
    public int goldValue;
    public int expValue;
    /// <summary>
    /// Stays at 0.7 until SetFishStatsBasedOnExisting runs. It scales the tension drained each tick
    /// while Hooked.
    /// </summary>
    private float fishDifficultyMutliplier = 0.7f;
    /// <summary>
    /// Set to 225 plus 50 per pound and capped by size class or trophy status.
    /// </summary>
    public float maxFatigue;





    private Rigidbody2D rb;
    private Animator anim;
    /// <summary>
    /// Counts FixedUpdate ticks. The state ends when the count passes aiStateCounterLength.
    /// </summary>
    public int aiStateCounter = 0; //goes up to the aiStateCounterLength to determine new state.
    /// <summary>
    /// Stays at 100 until the first ChangeAIState, which rerolls it to 50–99.
    /// </summary>
    private int aiStateCounterLength = 100;
    /// <summary>
    /// The numbers are sent to the Animator "aiState" parameter, so changing them changes what the
    /// animator sees.
    /// </summary>
    public enum aiStates
    {
        Idle = 0, Swim = 10, Turn = 20, Jump = 25, Spooked = 30, NearHook = 40, Decision = 50, MoveToHook = 60, SwipeUp = 70, Hooked = 100
    };
    public enum aiStatesIdle
    {
        Swim = 10, Turn = 20
    };
    public aiStates aiState;
    private int rotationDirection = 0; //0=left, 1=right (added by turn state)
    /// <summary>
    /// Swim keeps reusing this heading, which Turn, Spooked and MoveToHook last wrote.
    /// </summary>
    public Vector2 movementAngleV2 = new Vector2(0, 0);
    private float movementSpeed = 5; //how fast the fish move.
    private float rotationSpeed = 1;// how fast the fish rotates when turning
    /// <summary>
    /// 0 rotates counterclockwise, 1 rotates clockwise, and 2 swims straight. It is rolled on
    /// entering Spooked.
    /// </summary>
    private int spookedType = 0;
    public int chanceToBiteCounter = 0;
    public int chancetoBiteCounterDelay = 600;
    /// <summary>
    /// Limits the collision turn-around to once every 126 ticks or more.
    /// </summary>
    private int hitLandCounter = 0;
    private int hitLandCounterLength = 125;

    /// <summary>
    /// Starts at the full length so a new fish counts as not recently spooked. Entering Spooked
    /// resets it to 0.
    /// </summary>
    public int wasSpookedRecently = 800;
    public int wasSpookedRecentlyLength = 800; //the fish wont become spooked if this counter < wasSpookedRecentlyLength (measured in fixedUpdate ticks)

    public PlayerController PlayerControllerReference;

    /// <summary>
    /// Counts ticks in Hooked. The fish hops to a new spot when the count reaches 8.
    /// </summary>
    private int fishOnHookChangePositionCounter;
    /// <summary>
    /// Also pushed to the Animator "onHookState" parameter in ChangeAIState and in the Hooked
    /// branch.
    /// </summary>
    public int onHookState = 0; // 0-no state, 1=gentle, 2=tugging, 3=aggressive, 4=erratic
    /// <summary>
    /// Kept between ticks. The hop search reads it in its loop condition and sets it from each
    /// candidate.
    /// </summary>
    private bool insideWater;

    /// <summary>
    /// Runs before Start, so the player reference exists before any state logic uses it.
    /// </summary>
    private void Awake()
    {
        // If there is no object named "Player", Find returns null and GetComponent throws.
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
        // The integer Range gives a random starting heading of 0–359 degrees.
        transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
    }
    /// <summary>
    /// Resets the tick counter and rerolls duration, turn direction, turn speed and swim speed on
    /// every change, even back into the same state. anim must already be set by Start.
    /// </summary>
    public void ChangeAIState(aiStates tempAIState)
    {
        aiStateCounter = 0;
        aiState = tempAIState;
        // The integer Range excludes its maximum, so this gives 50–99 ticks.
        aiStateCounterLength = Random.Range(50, 100);
        // Gives 0 or 1.
        rotationDirection = Random.Range(0, 2);
        // The float Range includes both ends, so this is 0.5–1.5 degrees per tick.
        rotationSpeed = Random.Range(.5f, 1.5f);
        // Speed is 3–6, and FixedUpdate multiplies it by fixedDeltaTime.
        movementSpeed = Random.Range(3f, 6f);
        if (aiState.Equals(aiStates.Spooked))
        {
            // A spook lasts longer than other states, 50–149 ticks.
            aiStateCounterLength = Random.Range(50, 150);
            spookedType = Random.Range(0, 3); //0,1,2
            wasSpookedRecently = 0;
        }
        else if (aiState.Equals(aiStates.Hooked))
        {
            // Gives 1–4: gentle, tugging, aggressive or erratic.
            onHookState = Random.Range(1, 5); // 1-4
            // Records where the bait was at the moment of hooking.
            PlayerControllerReference.starting_BaitInWaterPosition = PlayerControllerReference.BaitInWaterReference.transform.position; //cordinates of bait in water going into the hook state. to use during certain hook states (gnaw)
        }
        else
        {
            onHookState = 0;
        }

        // Both values go to the Animator together, so the animation follows every state change.
        anim.SetInteger("onHookState", onHookState);
        anim.SetInteger("aiState", (int)aiState);
    }

    /// <summary>
    /// Sets Idle directly without ChangeAIState, so the field-default length of 100 applies and the
    /// first idle change comes on tick 101.
    /// </summary>
    private void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        aiState = aiStates.Idle;
    }

    /// <summary>
    /// Maps currentLevelNumber 0–6 to a pool of two or three species, each equally likely. Any
    /// other level leaves fishType unchanged. isTrophy matters only on level 1.
    /// </summary>
    public void SetFishTypeBasedOnZone()
    {
        //day 1
        if (PlayerControllerReference.currentLevelNumber == 0)
        {
            // Gives 0 or 1, so each of the two species has a one-in-two chance.
            int randomInt = Random.Range(0, 2);
            if (randomInt == 0)
            {
                fishType = fishTypes.CutthroatTrout;
            }
            else if (randomInt == 1)
            {
                fishType = fishTypes.RainbowTrout;
            }
        }
        //day 2
        else if (PlayerControllerReference.currentLevelNumber == 1)
        {
            int randomInt = Random.Range(0, 2);
            // A trophy overrides the roll made above.
            if (isTrophy)
            {
                fishType = fishTypes.LakeTrout;
            }
            else
            {
                if (randomInt == 0)
                {
                    fishType = fishTypes.GoldenTrout;
                }
                else if (randomInt == 1)
                {
                    fishType = fishTypes.Grayling;
                }
            }
        }
        //day 3
        else if (PlayerControllerReference.currentLevelNumber == 2)
        {
            // Gives 0–2, so each of the three species has a one-in-three chance.
            int randomInt = Random.Range(0, 3);
            if (randomInt == 0)
            {
                fishType = fishTypes.BrownTrout;
            }
            else if (randomInt == 1)
            {
                fishType = fishTypes.CutthroatTrout;
            }
            else if (randomInt == 2)
            {
                fishType = fishTypes.Whitefish;
            }
        }
        //day 4
        else if(PlayerControllerReference.currentLevelNumber == 3)
        {
            int randomInt = Random.Range(0, 3);
            if (randomInt == 0)
            {
                fishType = fishTypes.Whitefish;
            }
            else if (randomInt == 1)
            {
                fishType = fishTypes.CutthroatTrout;
            }
            else if (randomInt == 2)
            {
                fishType = fishTypes.BrookTrout;
            }
        }
        //day 5
        else if (PlayerControllerReference.currentLevelNumber == 4)
        {
            int randomInt = Random.Range(0, 3);
            if (randomInt == 0)
            {
                fishType = fishTypes.BrownTrout;
            }
            else if (randomInt == 1)
            {
                fishType = fishTypes.RainbowTrout;
            }
            else if (randomInt == 2)
            {
                fishType = fishTypes.WhiteSucker;
            }
        }
        //day 6
        else if (PlayerControllerReference.currentLevelNumber == 5)
        {
            int randomInt = Random.Range(0, 2);
            if (randomInt == 0)
            {
                fishType = fishTypes.RainbowTrout;
            }
            else if (randomInt == 1)
            {
                fishType = fishTypes.BrookTrout;
            }
        }
        //day 7
        else if (PlayerControllerReference.currentLevelNumber == 6)
        {
            int randomInt = Random.Range(0, 3);
            if (randomInt == 0)
            {
                fishType = fishTypes.Grayling;
            }
            else if (randomInt == 1)
            {
                fishType = fishTypes.RainbowTrout;
            }
            else if (randomInt == 2)
            {
                fishType = fishTypes.BrookTrout;
            }
        }
    }
    /// <summary>
    /// Sets rewards, then pounds and ounces, then fatigue and difficulty. The rewards depend on
    /// isTrophy, fishSize and the player's exp, and the weight depends on fishType and fishSize.
    /// The difficulty step reads sizeLbs, so the order matters.
    /// </summary>
    public void SetFishStatsBasedOnExisting()
    {
        // Cleared first so that a size outside the three branches leaves both rewards at 0.
        goldValue = 0;
        expValue = 0;
        if (isTrophy)
        {
            goldValue = 5;
            expValue = 5;
        }
        else
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                goldValue = 1;
                expValue = 1;
            }
            else if (fishSize.Equals(fishSizes.Medium))
            {
                goldValue = 2;
                expValue = 2;
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                goldValue = 3;
                expValue = 3;
            }
        }

        //reduce exp to make it not as fast of a leveling system if user reached level 10 cap.
        //prevents user from focusing on farming gold in past levels.
        if (PlayerControllerReference.exp >= 10)
        {
            // At exp 10 or more, a non-trophy fish keeps its gold but gives one less exp: Small 0,
            // Medium 1, Large 2. A trophy still gives 5 and 5.
            if (isTrophy)
            {
                goldValue = 5;
                expValue = 5;
            }
            else
            {
                if (fishSize.Equals(fishSizes.Small))
                {
                    goldValue = 1;
                    expValue = 0;
                }
                else if (fishSize.Equals(fishSizes.Medium))
                {
                    goldValue = 2;
                    expValue = 1;
                }
                else if (fishSize.Equals(fishSizes.Large))
                {
                    goldValue = 3;
                    expValue = 2;
                }
            }
        }


        //set lbs and oz.
        //smallOdds keeps track of the minimum oz value
        //bOdds keeps track of the maximum oz value.
        int smallOdds = 0;
        // sizeOz is rolled at the end from smallOdds to bOdds inclusive. For a Small rainbow, 0 lb
        // sets smallOdds to 8, giving 8–15 oz, and 1 lb sets bOdds to 8, giving 0–8 oz. The weight
        // therefore spans 0 lb 8 oz to 1 lb 8 oz.
        int bOdds = 15;
        if (fishType.Equals(fishTypes.RainbowTrout))
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                // The integer Range excludes its maximum, so this gives 0 or 1 lb.
                sizeLbs = Random.Range(0, 2);
                if (sizeLbs == 0)
                {
                    smallOdds = 8;
                }
                else if (sizeLbs == 1)
                {
                    bOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Medium))
            {
                // Gives 1–8 lb. At 1 lb the ounces start at 8, so Medium begins at 1 lb 8 oz, the
                // Small maximum.
                sizeLbs = Random.Range(1, 9);
                if (sizeLbs == 1)
                {
                    smallOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                // Gives 8–15 lb with 0–15 oz.
                sizeLbs = Random.Range(8, 16);
            }
        }
        else if (fishType.Equals(fishTypes.BrownTrout))
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                sizeLbs = Random.Range(0, 2);
                if (sizeLbs == 0)
                {
                    smallOdds = 8;
                }
                else if (sizeLbs == 1)
                {
                    bOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Medium))
            {
                // Gives 1–6 lb.
                sizeLbs = Random.Range(1, 7);
                if (sizeLbs == 1)
                {
                    smallOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                // Gives 7–14 lb.
                sizeLbs = Random.Range(7, 15);
            }
        }
        else if (fishType.Equals(fishTypes.BrookTrout))
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                sizeLbs = Random.Range(0, 2);
                if (sizeLbs == 0)
                {
                    smallOdds = 6;
                }
                else if (sizeLbs == 1)
                {
                    bOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Medium))
            {
                // Gives 1–3 lb.
                sizeLbs = Random.Range(1, 4);
                if (sizeLbs == 1)
                {
                    smallOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                // Gives 4–7 lb.
                sizeLbs = Random.Range(4, 8);
            }
        }
        else if (fishType.Equals(fishTypes.GoldenTrout))
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                sizeLbs = Random.Range(0, 2);
                if (sizeLbs == 0)
                {
                    smallOdds = 6;
                }
                else if (sizeLbs == 1)
                {
                    bOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Medium))
            {
                sizeLbs = Random.Range(1, 4);
                if (sizeLbs == 1)
                {
                    smallOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                sizeLbs = Random.Range(4, 8);
            }
        }
        else if (fishType.Equals(fishTypes.CutthroatTrout))
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                // Gives 0–4 lb, with at least 8 oz at 0 lb.
                sizeLbs = Random.Range(0, 5);
                if (sizeLbs == 0)
                {
                    smallOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Medium))
            {
                // Gives 4–7 lb with any ounces.
                sizeLbs = Random.Range(4, 8);
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                // Gives 8–10 lb.
                sizeLbs = Random.Range(8, 11);
            }
        }
        else if (fishType.Equals(fishTypes.WhiteSucker))
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                sizeLbs = Random.Range(0, 2);
                if (sizeLbs == 0)
                {
                    smallOdds = 8;
                }
                else if (sizeLbs == 1)
                {
                    bOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Medium))
            {
                // Gives 1–2 lb.
                sizeLbs = Random.Range(1, 3);
                if (sizeLbs == 1)
                {
                    smallOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                // Gives 3–5 lb.
                sizeLbs = Random.Range(3, 6);
            }
        }
        else if (fishType.Equals(fishTypes.Whitefish))
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                sizeLbs = Random.Range(0, 2);
                if (sizeLbs == 0)
                {
                    smallOdds = 8;
                }
                else if (sizeLbs == 1)
                {
                    bOdds = 8;
                }
            }
            else if(fishSize.Equals(fishSizes.Medium))
            {
                // Gives 1–2 lb, with at least 8 oz at 1 lb.
                sizeLbs = Random.Range(1, 3);
                if (sizeLbs == 1)
                {
                    smallOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                // Gives 3–5 lb.
                sizeLbs = Random.Range(3, 6);
            }
        }
        //small grayling is pretty rigged
        else if (fishType.Equals(fishTypes.Grayling))
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                sizeLbs = Random.Range(0, 2);
                if (sizeLbs == 0)
                {
                    smallOdds = 8;
                }
                else if (sizeLbs == 1)
                {
                    // With smallOdds left at 0, sizeOz becomes Random.Range(0, 1) = 0, so this
                    // fish is exactly 1 lb 0 oz.
                    bOdds = 0;
                }
            }
            else if (fishSize.Equals(fishSizes.Medium))
            {
                // Gives 1–2 lb. At 2 lb the ounces are held to 0–8.
                sizeLbs = Random.Range(1, 3);
                if (sizeLbs == 2)
                {
                    bOdds = 8;
                }
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                // Gives 2–4 lb. At 2 lb the ounces start at 8.
                sizeLbs = Random.Range(2, 5);
                if (sizeLbs == 2)
                {
                    smallOdds = 8;
                }
            }
        }
        else if (fishType.Equals(fishTypes.LakeTrout))
        {
            // Only the Large size sets a weight here. Any other size keeps the current sizeLbs.
            if (fishSize.Equals(fishSizes.Large))
            {
                // Gives 20–25 lb.
                sizeLbs = Random.Range(20, 26);
                smallOdds = 0;
                bOdds = 15;
            }
        }

        // bOdds + 1 makes the integer Range include bOdds. For example, (8, 16) gives 8–15.
        sizeOz = Random.Range(smallOdds, bOdds + 1); //min and max are inclusive

        //set the maxfatigue, which is based on sizeLbs
        maxFatigue = 225 + (50 * sizeLbs);
        // Fatigue was just set to 225 + 50 × sizeLbs. A 20–25 lb lake trout gets 1225–1475, which
        // the trophy cap below cuts to 1000.
        if (isTrophy)
        {
            // Trophy difficulty is 1.03. It rises to 1.1 at 25 lb and to 1.15 at 25 lb 10 oz or
            // more.
            fishDifficultyMutliplier = 1.03f;
            if (sizeLbs == 25)
            {
                fishDifficultyMutliplier = 1.1f;
                if (sizeOz >= 10)
                {
                    fishDifficultyMutliplier = 1.15f;
                }
            }
            if (maxFatigue > 1000)
            {
                maxFatigue = 1000;
            }
        }
        else
        {
            if (fishSize.Equals(fishSizes.Small))
            {
                // A 4 lb small cutthroat gets 0.48 + 0.04 = 0.52, and its fatigue of 425 is capped
                // to 325.
                fishDifficultyMutliplier = .48f + (sizeLbs * 0.01f);
                if (maxFatigue > 325)
                {
                    maxFatigue = 325;
                }
            }
            else if (fishSize.Equals(fishSizes.Medium))
            {
                // An 8 lb medium rainbow gets 0.67, and its fatigue of 625 sits exactly at the
                // cap.
                fishDifficultyMutliplier = .59f + (sizeLbs * 0.01f);
                if (maxFatigue > 625)
                {
                    maxFatigue = 625;
                }
            }
            else if (fishSize.Equals(fishSizes.Large))
            {
                // A 15 lb large rainbow gets 0.90, and its fatigue of 975 is capped to 800.
                fishDifficultyMutliplier = .75f + (sizeLbs * 0.01f);
                if (maxFatigue > 800)
                {
                    maxFatigue = 800;
                }
            }
        }
    }





    /// <summary>
    /// After the timers advance, exactly one state branch runs, and each branch except Jump
    /// returns. Idle has no branch of its own here.
    /// </summary>
    private void FixedUpdate()
    {
        //spooked timer, everytime they get spooked it resets.
        wasSpookedRecently++;

        chanceToBiteCounter++;

        hitLandCounter++;

        aiStateCounter++;

        // MoveToHook gets 150 extra ticks. With a length of 50–99, the fish gives up after 201–250
        // ticks and picks Swim or Turn.
        if (aiState.Equals(aiStates.MoveToHook))
        {
            //timeout for running to the hook. we can increase the add number if we want them to run to hook for longer.
            if (aiStateCounter > (aiStateCounterLength) + 150)
            {
                // Picks Swim or Turn with equal odds. The cast is valid because the numbers match.
                ChangeAIState((aiStates)array_aiStatesIdle.GetValue(random.Next(array_aiStatesIdle.Length)));
            }
        }
        else
        {
            if (aiStateCounter > aiStateCounterLength)
            {
                // Right after a new idle state is picked, a jump may replace it. ChangeAIState
                // then runs a second time and rerolls all the motion values.
                ChangeAIState((aiStates)array_aiStatesIdle.GetValue(random.Next(array_aiStatesIdle.Length)));
                
                //mayfly-- small chance to go to jump state whenever a new idle state is picked.
                //oddsOfFishSurfacing going lower increases the chance this event occurs.
                if (PlayerControllerReference.mayflyIsActive)
                {
                    // With a mayfly active, the chance of a jump is a flat one in six.
                    if (Random.Range(0, 6) == 0)
                    {
                        ChangeAIState(aiStates.Jump);
                        PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", transform.position, .7f);
                    }
                }
                else
                {
                    // The integer Range gives 0 to oddsOfFishSurfacing minus 1, so a larger value
                    // makes jumps rarer. A value of 1 makes every pick a jump.
                    if (Random.Range(0, PlayerControllerReference.oddsOfFishSurfacing) == 0)
                    {
                        ChangeAIState(aiStates.Jump);
                        PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", transform.position, .7f);
                    }
                }

            }
        }
        // Swim only applies the stored heading. It does not read the current rotation.
        if (aiState == aiStates.Swim) //aiSwim is how the fish should move like 99% of the time.
        {
            rb.velocity = movementAngleV2 * movementSpeed * Time.fixedDeltaTime;
            return;
        }
        // Turns by rotationSpeed per tick and flees at four times the swim speed.
        if (aiState == aiStates.Spooked) //when the fish are spooked.
        {
            if(spookedType == 0) //rotate left fast from the player.
            {
                transform.Rotate(new Vector3(0, 0, rotationSpeed));
            }
            else if(spookedType == 1) //rotate right fast from the player.
            {
                transform.Rotate(new Vector3(0, 0, rotationSpeed * -1));
            }
            // spookedType 2: dont rotate, just book it.

            movementAngleV2 = new Vector2((float)System.Math.Cos((transform.eulerAngles.z + 90f) * Mathf.Deg2Rad), (float)System.Math.Sin((transform.eulerAngles.z + 90) * Mathf.Deg2Rad));
            // The heading above is the z rotation plus 90 degrees, so rotation 0 moves along +y.
            rb.velocity = movementAngleV2 * movementSpeed * Time.fixedDeltaTime * 4;
            return;
        }
        if (aiState == aiStates.MoveToHook) // when the fish have decided to go to the player
        {
            // The vector below runs from the bait to the fish.
            Vector2 baitPosition = new Vector2(PlayerControllerReference.BaitInWaterReference.transform.position.x, PlayerControllerReference.BaitInWaterReference.transform.position.y);
            Vector2 position = new Vector2(transform.position.x, transform.position.y);
            Vector2 _directionV2 = new Vector2(position.x - baitPosition.x, position.y - baitPosition.y);

            //hook up
            if (System.Math.Abs(_directionV2.x) <= .02f && System.Math.Abs(_directionV2.y) <= .02f)
            {
                // The fish reaches the bait within 0.02 units on both axes. The state becomes
                // SwipeUp, but the rest of this branch still runs this tick.
                ChangeAIState(aiStates.SwipeUp);
                if (fishType.Equals(fishTypes.LakeTrout))
                {
                    PlayerControllerReference.referenceAudioScript.PlaySFX("Random Big Splash", transform.localPosition, 1f);
                }
                else
                {
                    PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", transform.localPosition, 1f);
                }
            }

            //move to the hook at a speed that won't lose hooks to a high speed.
            _directionV2.Normalize();
            // Negating makes the heading point from the fish to the bait. If the fish sits exactly
            // on the bait, Normalize leaves a zero vector and the velocity is zero.
            movementAngleV2 = _directionV2 * -1;
            float angle = Mathf.Atan2(movementAngleV2.y, movementAngleV2.x) * Mathf.Rad2Deg;
            // Adding 90 + 180 puts the sprite's up axis on the heading, the same convention as the
            // +90 in Turn and Spooked.
            transform.rotation = Quaternion.AngleAxis(angle + 90 + 180, Vector3.forward);
            // Chases at three times the swim speed.
            rb.velocity = movementAngleV2 * movementSpeed * Time.fixedDeltaTime * 3; //3 is the speed of bait chase, this prevents fish going faster than current catch speed
            
            return;
        }
        // The fish waits here in place with the bait sprite hidden, and SwipeUpToHook is set every
        // tick.
        if (aiState == aiStates.SwipeUp) // when the fish hooks up, before hooked. Only last for maybe 1 second then changes to Hooked.
        {
            fishOnHookChangePositionCounter = 0;
            PlayerControllerReference.BaitInWaterReference.GetComponent<SpriteRenderer>().enabled = false;


            //this is where we tell player that a hook is ready. if its already set then do nothing.
            if (PlayerControllerReference.SwipedUpFishCanHookCounter < 25 && PlayerControllerReference.FishOnHook == null)
            {
                // The first fish to get here fills FishOnHook, and the non-null value keeps any
                // other fish out of this block.
                PlayerControllerReference.FishOnHook = gameObject;
                PlayerControllerReference.SetFishOnHookStoredData();
                PlayerControllerReference.ChangeFishingState((int)PlayerController.fishingStates.RodUp6);
                // ChangeAIState resets aiStateCounter to 0, so the timeout check below cannot fire
                // on the same tick.
                ChangeAIState(aiStates.Hooked);

                //set the player's starting distance from player to bait in water
                PlayerControllerReference.SetStarting_DistanceFromPlayerToBaitInWater();

                PlayerControllerReference.referenceAudioScript.PlaySFX("Random Hookup", transform.localPosition, 1f);
                PlayerControllerReference.referenceAudioScript.PlaySFX("Random Burst Of Drag", transform.localPosition, 1f);
            }
            
            //if not hooked in time, the fish gets spooked and the bait is shown again.
            if (aiStateCounter > 50)
            {
                // After 50 ticks without being registered, the fish flees and the bait becomes
                // visible again.
                ChangeAIState(aiStates.Spooked);
                PlayerControllerReference.BaitInWaterReference.GetComponent<SpriteRenderer>().enabled = true;
            }
            


            rb.velocity = Vector2.zero;
            // This is still set on the tick the fish becomes Hooked. The Hooked branch clears it
            // on the next tick.
            PlayerControllerReference.SwipeUpToHook = true;
            return;
        }
        // Holding aiStateCounter at 0 means FixedUpdate's own timeout never takes the fish out of
        // Hooked.
        if (aiState == aiStates.Hooked) // fish after hooked up.
        {
            PlayerControllerReference.SwipeUpToHook = false; //turn it off in hooked

            fishOnHookChangePositionCounter++;
            rb.velocity = Vector2.zero;
            aiStateCounter = 0; //prevents changing states here, even if the counter timer is up.. because it will end the fight...

            // Every 8 ticks the fish tries a spot up to 0.13 away on each axis. The spot must be
            // within 0.4 of the bait and in water.
            int fishHookedChangePositionFrequency = 8; //the higher the number the less often it changes positions to make a new kind of tension. has a chance to determine new onHookState.
            float minPosition = .13f; //lower = closer to bait.
            float minMinPosition = .4f; //a new position must be closer to the bait than this distance.

            if (fishOnHookChangePositionCounter >= fishHookedChangePositionFrequency)
            {
                // The first roll gives 1 or 2, then a one-in-five roll sets 4, then a one-in-ten
                // roll sets 3 and overrides 4. The overall odds are 3: 10%, 4: 18%, and 1 or 2:
                // 72% together.
                if (Random.Range(0, 16) == 0) //1/16 chance of a state change.
                {
                    onHookState = Random.Range(1, 3);
                    if (Random.Range(0, 5) == 0) //erratic
                    {
                        onHookState = 4;
                    }
                    if (Random.Range(0, 10) == 0) //aggresive
                    {
                        onHookState = 3;
                    }
                    anim.SetInteger("onHookState", onHookState);
                    // The aggressive and erratic states both play the same jump sound at the
                    // player's position.
                    if(onHookState == 4) //erratic jump sound here
                    {
                        PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", PlayerControllerReference.transform.position, 1f);
                    }
                    if(onHookState == 3) //aggressive jump sound here
                    {
                        PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", PlayerControllerReference.transform.position, 1f);
                    }
                }



                //run until its found a new destination in water and close enough to the bait.
                float distanceBetweenBaitAndFish = 100;
                // A start distance of 100 forces at least one try. At most 19 candidates are
                // drawn, because the loop breaks at the 20th count before drawing.
                int safetyBreakOut = 0;
                while (distanceBetweenBaitAndFish >= minMinPosition || insideWater == false)
                {
                    safetyBreakOut++;
                    if(safetyBreakOut >= 20) //this determines how long we look at new spots before knowing hes trapped. 
                    {
                        break;
                    }

                    tempPos = new Vector2(transform.position.x + Random.Range(-minPosition, minPosition), transform.position.y + Random.Range(-minPosition, minPosition));

                    // Tests a 0.05 radius around the candidate for water.
                    insideWater = PlayerControllerReference.CheckIfPositionV2HasWater(tempPos, 0.05f);
                    distanceBetweenBaitAndFish = Vector2.Distance(new Vector2(PlayerControllerReference.BaitInWaterReference.transform.position.x, PlayerControllerReference.BaitInWaterReference.transform.position.y), tempPos);
                }
                // Only the last candidate's water test decides the move. If no candidate was in
                // water, the fish stays where it is.
                if (insideWater)
                {
                    //rotate towards the temppos
                    directionV2 = PlayerControllerReference.V2DistanceBetweenTwoVector2s(new Vector2(transform.position.x, transform.position.y), tempPos);
                    directionV2.Normalize();
                    float degrees = PlayerControllerReference.Vector2ToDegrees(directionV2);
                    transform.rotation = Quaternion.Euler(0, 0, degrees - 90);

                    //movement
                    transform.position = new Vector3(tempPos.x, tempPos.y, 0);
                }





                //reset this all the way down here so it can be run before the fishes start moving.
                fishOnHookChangePositionCounter = 0;
            }

            //aggressive mixed in with the fish constantly doing jumps within aggressive duration.
            if (onHookState >= 3)
            {
                // In aggressive and erratic states, each tick has a one-in-eight chance of an
                // extra jump sound.
                if (Random.Range(0, 8) == 0)
                {
                    PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", PlayerControllerReference.transform.position, 1f);
                }
            }

            //difficulty mods

            //higher multipler = more difficult.
            //the higher the lbs of each size, the higher difficulty % it is. ex: small difficulty = 0.48+( (0-5) * 0.01)

            float nearlyOne = 1.3f; //harder mod while not owning the medium fly rod
            // Tension drained per tick is the base (0.5, 1, 1.5 or 2 for states 1–4) times the
            // multiplier, and times 1.3 for Medium or Large without the medium fly rod. An 8 lb
            // medium rainbow in state 2 without the rod drains 1 × 0.67 × 1.3 = 0.871. State 0
            // drains nothing.
            if (onHookState == 1)
            {
                if (fishSize.Equals(fishSizes.Medium) || fishSize.Equals(fishSizes.Large))
                {
                    if (!PlayerControllerReference.owned_FlyRodMedium)
                    {
                        PlayerControllerReference.tension -= (.5f * fishDifficultyMutliplier * nearlyOne);
                    }
                    else
                    {
                        PlayerControllerReference.tension -= (.5f * fishDifficultyMutliplier);
                    }
                }
                else
                {
                    PlayerControllerReference.tension -= (.5f * fishDifficultyMutliplier);
                }
            }
            else if (onHookState == 2)
            {
                if (fishSize.Equals(fishSizes.Medium) || fishSize.Equals(fishSizes.Large))
                {
                    if (!PlayerControllerReference.owned_FlyRodMedium)
                    {
                        PlayerControllerReference.tension -= (1 * fishDifficultyMutliplier * nearlyOne);
                    }
                    else
                    {
                        PlayerControllerReference.tension -= (1 * fishDifficultyMutliplier);
                    }
                }
                else
                {
                    PlayerControllerReference.tension -= (1 * fishDifficultyMutliplier);
                }
            }
            else if (onHookState == 3)
            {
                if (fishSize.Equals(fishSizes.Medium) || fishSize.Equals(fishSizes.Large))
                {
                    if (!PlayerControllerReference.owned_FlyRodMedium)
                    {
                        PlayerControllerReference.tension -= (1.5f * fishDifficultyMutliplier * nearlyOne);
                    }
                    else
                    {
                        PlayerControllerReference.tension -= (1.5f * fishDifficultyMutliplier);
                    }
                }
                else
                {
                    PlayerControllerReference.tension -= (1.5f * fishDifficultyMutliplier);
                }
            }
            else if (onHookState == 4)
            {
                if (fishSize.Equals(fishSizes.Medium) || fishSize.Equals(fishSizes.Large))
                {
                    if (!PlayerControllerReference.owned_FlyRodMedium)
                    {
                        PlayerControllerReference.tension -= (2f * fishDifficultyMutliplier * nearlyOne);
                    }
                    else
                    {
                        PlayerControllerReference.tension -= (2f * fishDifficultyMutliplier);
                    }
                }
                else
                {
                    PlayerControllerReference.tension -= (2f * fishDifficultyMutliplier);
                }
            }

            // Ends the Hooked tick, so no later branch runs.
            return;      
        }
        // Turns 0.5–1.5 degrees per tick, counterclockwise for 0. Over a 50–99 tick state that
        // makes 25–148 degrees, with the heading recomputed each tick.
        if (aiState == aiStates.Turn) //when the fish are turning
        {
            if (rotationDirection == 0)
            {
                transform.Rotate(new Vector3(0, 0, rotationSpeed));
            }
            else //rotationDirection == 1
            {
                transform.Rotate(new Vector3(0, 0, -rotationSpeed));
            }
            movementAngleV2 = new Vector2((float)System.Math.Cos((transform.eulerAngles.z + 90f) * Mathf.Deg2Rad), (float)System.Math.Sin((transform.eulerAngles.z + 90) * Mathf.Deg2Rad));
            rb.velocity = movementAngleV2 * movementSpeed * Time.fixedDeltaTime;
            return;
        }
        if (aiState == aiStates.Jump) //when fish jump out of the water. doesnt matter if they are near hook or not
        {
            rb.velocity = Vector2.zero;
            // The fish holds still until tick 51. The general timeout above ends it at the same
            // tick when the rolled length is 50.
            if (aiStateCounter > 50)
            {
                ChangeAIState((aiStates)array_aiStatesIdle.GetValue(random.Next(array_aiStatesIdle.Length)));
            }
        }
    }
    /// <summary>
    /// Kept between ticks for the Hooked hop search.
    /// </summary>
    private Vector2 tempPos = new Vector2(0, 0);
    private Vector2 directionV2 = new Vector2(0, 0);


    //when the fish tries to get closer to the land, turn them around.
    private void OnCollisionEnter2D(Collision2D col)
    {
        // Any collision turns the fish 160–199 degrees, at most once per 126 ticks. The counter
        // resets on each turn.
        if (hitLandCounter > hitLandCounterLength)
        {
            transform.Rotate(new Vector3(0, 0, Random.Range(160, 200)));
            hitLandCounter = 0;
        }
    }
}
