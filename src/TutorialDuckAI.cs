/*
 * Drives the tutorial duck as a fixed-step state machine keyed on PlayerController.tutorialState.
 * Each FixedUpdate runs the branch for the current state, which moves or stops the duck, types out
 * that state's text one letter at a time, and switches the player to the next tutorial state when
 * a position window or a fishingState is reached. Data flows both ways: the duck reads the
 * player's position, facing, degrees and fishingState, and writes tutorial state, velocities, UI
 * panels and completion flags back into it. Start must run first, since it caches the Animator,
 * the Rigidbody2D and the PlayerController.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

public class TutorialDuckAI : MonoBehaviour
{
    /// <summary>
    /// Frame timer for the two closing text states, StartTutorial9 and StartTutorial10. It counts
    /// up once per fixed step, is compared against 420, and is reset when StartTutorial8 and
    /// StartTutorial9 hand over.
    /// </summary>
    int counter = 0;
    public Image referenceToSwipingAnimationImage;
    public Sprite[] swipingAnimationSprites;
    /// <summary>
    /// Steps since the swipe hint last changed frame. It is reset together with
    /// swipingAnimationFrame when StartTutorial5 begins.
    /// </summary>
    public int swipingAnimationCounter = 0;
    /// <summary>
    /// Index into swipingAnimationSprites, cycling from 0 to 4, so that array needs at least five
    /// sprites.
    /// </summary>
    public int swipingAnimationFrame = 0;

    public Image referenceToDuckImage;
    /// <summary>
    /// PlayDuckDialogSFX only uses indices 3 to 5, so this array needs at least six entries.
    /// </summary>
    public Sprite[] duckIconSprites;
    int duckIconAnimationCounter = 0;
    int duckIconAnimationFrame = 0;

    Animator anim;
    Rigidbody2D rb;
    /// <summary>
    /// Set each fixed step and sent to the Animator's aiState integer. The values are 1 while
    /// walking in StartTutorial or right of x 4.146, 2 in StartTutorial2 to 5, 3 left of x 4.146 or
    /// in StartTutorialSwimBackToShore, and 4 from StartTutorial6 on.
    /// </summary>
    public int aiState = 0;

    public int facingDirection;
    public int aiStateCounter = 0;
    float movingDirectionAngle;
    Vector2 movementAngleV2;

    /// <summary>
    /// Each walking branch multiplies this by its own factor and by Time.fixedDeltaTime, so the
    /// real velocity also depends on the fixed step length.
    /// </summary>
    float movementSpeed = 4.0f;
    float turningSpeed = 0.3f;

    public PlayerController PlayerControllerReference;

    /// <summary>
    /// Counts fixed steps between letters. FixedUpdate advances dialogCurrentLetter each time this
    /// passes 1, so one letter appears every two steps.
    /// </summary>
    int dialogCounter = 0;
    /// <summary>
    /// Number of letters of the current text to show. Each talking branch clamps it to the text
    /// length, and every state transition resets it to 0.
    /// </summary>
    int dialogCurrentLetter = 0;

    /// <summary>
    /// Mobile wording for each text state, used when PlayerController.isMobile is true. The pc
    /// strings below are used otherwise, in the same order.
    /// </summary>
    string dialogText1 = 
        "Quack. Welcome to River Legends. Time to learn how to fly fish." 
        + "\n" + "First, walk over to the X and face the water.";
    string dialogText2 =
        "Tap the rod to start fishing once you are facing the water.";
    string dialogText3 =
        "Aim your cast by dragging your finger in front of the player. Then press the checkmark to confirm your angle.";
    string dialogText4 =
        "To cast, (1) Left click and hold down, (2) Swipe back and forth to build up momentum with your rod, and (3) Release in the direction you want to cast.";
    string dialogText5 =
      "Quack! Wait for a fish to bite, then “Swipe Up” to set the hook.";
    string dialogText6 =
      "Tap anywhere on screen to reel it! Keep line tension in the Green by tapping high or low, or else the fish will escape (after the tutorial).";
    string dialogText7 =
      "Quack!  That's all there is to it! Now get out there and try to catch all the fish swimming in the waters of Pine Canyon.";
    string dialogText8 =
        "Keep an eye out for the River Legend." +
        "\n" + "Want more help? Check out the Hints I've left in your flybox at any time.";

    //PC versions
    string pcdialogText1 =
    "Quack. Welcome to River Legends. Time to learn how to fly fish."
    + "\n" + "First, walk over to the X and face the water.";
    string pcdialogText2 =
        "Click the rod to start fishing once you are facing the water.";
    string pcdialogText3 =
        "Aim your cast by clicking and dragging the dashed line. Then click the checkmark to confirm your angle.";
    string pcdialogText4 =
        "To cast, (1) Left click and hold down, (2) Swipe back and forth to build up momentum with your rod, and (3) Release in the direction you want to cast.";
    string pcdialogText5 =
      "Quack! Wait for a fish to bite, then “Swipe Up” with your mouse to set the hook.";
    string pcdialogText6 =
      "Click anywhere on screen to reel it! Keep line tension in the Green by tapping high or low, or else the fish will escape (after the tutorial).";
    string pcdialogText7 =
      "Quack!  That's all there is to it! Now get out there and try to catch all the fish swimming in the waters of Pine Canyon.";
    string pcdialogText8 =
           "Keep an eye out for the River Legend." +
           "\n" + "Want more help? Check out the Hints I've left in your flybox at any time.";

    /// <summary>
    /// Caches components and the PlayerController. GameObject.Find returns null if no object is
    /// named "Player", and the GetComponent call on that null then throws.
    /// </summary>
    void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
        SetTutorialDuckSpawnPosition();
    }

    /// <summary>
    /// Puts the duck at its fixed start point and removes any tutorial fish through the player. It
    /// looks up the PlayerController again, so it also works when called before Start has run.
    /// </summary>
    public void SetTutorialDuckSpawnPosition()
    {
        transform.position = new Vector3(4.891f, 4.153f, 0);
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
        PlayerControllerReference.QuitTutorialDeleteFish();
    }

    /// <summary>
    /// Each talking branch calls this once per fixed step with the full text length. The dialog
    /// blip plays on every call while letters remain. It stops once the branch clamps
    /// dialogCurrentLetter to the length. The portrait animation keeps running either way.
    /// </summary>
    public void PlayDuckDialogSFX(int length)
    {
        if(dialogCurrentLetter < length)
        {
            PlayerControllerReference.referenceAudioScript.PlaySFX("DuckDialog", transform.position, 0.25f);
        }

        duckIconAnimationCounter++;

        // Moves the frame into the talking range 3 to 5, since it starts at 0.
        if(duckIconAnimationFrame < 3)
        {
            duckIconAnimationFrame = 3;
        }

        // The counter reaches 7 before it resets, so each frame lasts seven calls. The frames run
        // 3, 4, 5 and back to 3, a full cycle every 21 fixed steps.
        if (duckIconAnimationCounter > 6)
        {
            duckIconAnimationCounter = 0;
            duckIconAnimationFrame++;

            if(duckIconAnimationFrame > 5)
            {
                duckIconAnimationFrame = 3;
            }
        }

        referenceToDuckImage.sprite = duckIconSprites[duckIconAnimationFrame];
    }

    private void FixedUpdate()
    {
        // The letter clock runs every step in every state. In states without text,
        // dialogCurrentLetter keeps climbing until the next transition resets it. Example: a
        // 60-letter text is fully shown after 120 steps, which is 2.4 s at a 0.02 s step.
        dialogCounter++;

        if(dialogCounter > 1)
        {
            dialogCounter = 0;
            dialogCurrentLetter++;
        }

        // Entry state. The duck walks left on its own while the player is held still, until the
        // duck's x lies between 4.226 and 4.246.
        if (PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial))
        {
            PlayerControllerReference.completedTutorial = true;
            // Cleared here so that StartTutorial2 plays its greeting quack only once.
            PlayerControllerReference.duckHasQuacked = false;
            GetComponent<SpriteRenderer>().flipX = false;
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(false);
            PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = "";
            // The velocity is 10 × fixedDeltaTime, so each step moves 10 × dt², which is 0.004
            // units at dt 0.02. The 0.02-wide x window below can only be hit while one step moves
            // less than 0.02 units, that is while dt stays below about 0.045 s.
            rb.velocity = new Vector2(-1, 0) * movementSpeed * 2.5f * Time.fixedDeltaTime;

            if (transform.position.x >= 4.226f && transform.position.x <= 4.246f)
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial2);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
            }
            // Zeroes the player's velocity every step, so the player stays put while the duck
            // walks in.
            PlayerControllerReference.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            aiState = 1;

            PlayerControllerReference.referenceQuitTutorialButton.SetActive(true);
        }
        else if (PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorialWalkOntoWater))
        {
            // The duck walks left at 12 × fixedDeltaTime, which is 0.0048 units per step at dt
            // 0.02. Its animator state switches from 1 to 3 once x drops below 4.146.
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(false);
            PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = "";
            rb.velocity = new Vector2(-1, 0) * movementSpeed * 3f * Time.fixedDeltaTime;

            if (transform.position.x < 4.146f)
            {
                aiState = 3;
            }
            else
            {
                aiState = 1;
            }

            // Arriving in the 0.02-wide window from x 2.976 to 2.996 hands over to StartTutorial6
            // with a quack.
            if(transform.position.x >= 2.976f && transform.position.x <= 2.996f)
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial6);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack", transform.position, 0.3f);
            }
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else if(PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorialSwimBackToShore))
        {
            // The duck moves right, mirrored by flipX, until x is between 3.99 and 4.01. It then
            // hands over to StartTutorial4, whose branch shows the aiming text.
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(false);
            PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = "";
            rb.velocity = new Vector2(1, 0) * movementSpeed * 2.5f * Time.fixedDeltaTime;
            aiState = 3;
            GetComponent<SpriteRenderer>().flipX = true;

            if (transform.position.x >= 3.99f && transform.position.x <= 4.01f)
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial4);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack11", transform.position, 0.3f);
            }
        }
        else if (PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial2))
        {
            // duckHasQuacked limits the greeting sound to the first step of this state.
            // StartTutorial resets it.
            if(PlayerControllerReference.duckHasQuacked == false)
            {
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack", transform.position, 0.15f);
                PlayerControllerReference.duckHasQuacked = true;
            }

            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(true);

            // Every talking branch follows this pattern. It picks the mobile or pc text and clamps
            // the letter count to that text's length, because the clock keeps counting and
            // Substring(0, n) throws ArgumentOutOfRangeException when n exceeds the length. It
            // then shows that prefix and calls PlayDuckDialogSFX.
            if(PlayerControllerReference.isMobile == true)
            {
                if (dialogCurrentLetter > dialogText1.Length)
                {
                    dialogCurrentLetter = dialogText1.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = dialogText1.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(dialogText1.Length);
            }
            else
            {
                if (dialogCurrentLetter > pcdialogText1.Length)
                {
                    dialogCurrentLetter = pcdialogText1.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = pcdialogText1.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(pcdialogText1.Length);
            }

            aiState = 2;
            rb.velocity = Vector2.zero;

            // Toggles the movement overlay between frames 0 and 1 every 26 steps. The arrows image
            // uses the same frame plus 2, so pcMovementOverlaySprites needs at least four sprites.
            PlayerControllerReference.overlayWASDCounter++;
            if (PlayerControllerReference.overlayWASDCounter > 25)
            {
                PlayerControllerReference.overlayWASDCounter = 0;
                PlayerControllerReference.overlayWASDFrame++;
                if(PlayerControllerReference.overlayWASDFrame > 1)
                {
                    PlayerControllerReference.overlayWASDFrame = 0;
                }
            }
            PlayerControllerReference.overlayWASDImage.sprite = PlayerControllerReference.pcMovementOverlaySprites[PlayerControllerReference.overlayWASDFrame];
            PlayerControllerReference.overlayArrowsImage.sprite = PlayerControllerReference.pcMovementOverlaySprites[PlayerControllerReference.overlayWASDFrame + 2];

            // The player must stand at the target spot. That means x within 4.12 ± 0.1, y between
            // 3.764 and 4.064, facingDirection 2 and degrees between 125 and 235. Example: x 4.05,
            // y 3.9, facing 2 and degrees 180 pass, while degrees 240 fails.
            float errorMarginLocation = 0.1f;

            if (PlayerControllerReference.transform.position.x >= (4.12f - errorMarginLocation) && PlayerControllerReference.transform.position.x <= (4.12f + errorMarginLocation) && PlayerControllerReference.transform.position.y >= 3.764f && PlayerControllerReference.transform.position.y <= 4.064f && PlayerControllerReference.facingDirection == 2 && PlayerControllerReference.degrees >= 125 && PlayerControllerReference.degrees <= 235)
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial3);
                // A small leftward push that lasts one step, since the StartTutorial3 branch sets
                // the duck's velocity back to zero.
                rb.velocity = new Vector2(-0.3f, 0);
                // Pushes the player's current facing into its animator before StartTutorial3
                // starts holding the player still.
                PlayerControllerReference.anim.SetInteger("facingDirection", PlayerControllerReference.facingDirection);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack12", transform.position, 0.3f);
            }
        }
        else if(PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial3))
        {
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(true);

            if (PlayerControllerReference.isMobile == true)
            {
                if (dialogCurrentLetter > dialogText2.Length)
                {
                    dialogCurrentLetter = dialogText2.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = dialogText2.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(dialogText2.Length);
            }
            else
            {
                if (dialogCurrentLetter > pcdialogText2.Length)
                {
                    dialogCurrentLetter = pcdialogText2.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = pcdialogText2.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(pcdialogText2.Length);
            }

            aiState = 2;
            rb.velocity = Vector2.zero;
            PlayerControllerReference.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

            // Forces the facing that StartTutorial2 required, every step, while the player's
            // velocity is held at zero.
            PlayerControllerReference.facingDirection = 2;

            // Advances once PlayerController reports WaitingToCast1, with no position check.
            if (PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.WaitingToCast1))
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial4);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack11", transform.position, 0.3f);
            }

            aiState = 2;
        }
        else if (PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial4))
        {
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(true);

            if (PlayerControllerReference.isMobile == true)
            {
                if (dialogCurrentLetter > dialogText3.Length)
                {
                    dialogCurrentLetter = dialogText3.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = dialogText3.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(dialogText3.Length);
            }
            else
            {
                if (dialogCurrentLetter > pcdialogText3.Length)
                {
                    dialogCurrentLetter = pcdialogText3.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = pcdialogText3.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(pcdialogText3.Length);
            }

            aiState = 2;
            rb.velocity = Vector2.zero;

            // Reaching WaitingToActuallyCast moves on to the casting text and restarts the swipe
            // hint at frame 0.
            if (PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.WaitingToActuallyCast))
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial5);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack11", transform.position, 0.3f);
                swipingAnimationCounter = 0;
                swipingAnimationFrame = 0;
            }
        }
        else if (PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial5))
        {
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(true);

            // In the swipe hint, frames 0 to 3 each last 26 steps and frame 4 lasts 51, so a full
            // cycle takes 155 steps. The sprite is only assigned on a frame change, so after the
            // reset the image keeps its old sprite until the first switch to frame 1.
            swipingAnimationCounter++;
            if(swipingAnimationFrame == 4)
            {
                if(swipingAnimationCounter > 50)
                {
                    swipingAnimationCounter = 0;
                    swipingAnimationFrame++;

                    if (swipingAnimationFrame > 4)
                    {
                        swipingAnimationFrame = 0;
                    }

                    referenceToSwipingAnimationImage.sprite = swipingAnimationSprites[swipingAnimationFrame];
                }
            }
            else
            {
                if (swipingAnimationCounter > 25)
                {
                    swipingAnimationCounter = 0;
                    swipingAnimationFrame++;

                    if (swipingAnimationFrame > 4)
                    {
                        swipingAnimationFrame = 0;
                    }

                    referenceToSwipingAnimationImage.sprite = swipingAnimationSprites[swipingAnimationFrame];
                }
            }

            if(PlayerControllerReference.isMobile == true)
            {
                if (dialogCurrentLetter > dialogText4.Length)
                {
                    dialogCurrentLetter = dialogText4.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = dialogText4.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(dialogText4.Length);
            }
            else
            {
                if (dialogCurrentLetter > pcdialogText4.Length)
                {
                    dialogCurrentLetter = pcdialogText4.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = pcdialogText4.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(pcdialogText4.Length);
            }

            aiState = 2;
            rb.velocity = Vector2.zero;

            // Once fishingState is WaitingToBite4, the duck starts walking left in
            // StartTutorialWalkOntoWater.
            if (PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.WaitingToBite4))
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorialWalkOntoWater);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack2", transform.position, 0.3f);
            }
        }
        else if (PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial6))
        {
            // The text is written only while no fish is on the hook. Once FishOnHook is set, the
            // panel keeps whatever text was last written.
            if(PlayerControllerReference.FishOnHook == null)
            {
                PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(true);
                if (PlayerControllerReference.isMobile == true)
                {
                    if (dialogCurrentLetter > dialogText5.Length)
                    {
                        dialogCurrentLetter = dialogText5.Length;
                    }
                    PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = dialogText5.Substring(0, dialogCurrentLetter);
                    PlayDuckDialogSFX(dialogText5.Length);
                }
                else
                {
                    if (dialogCurrentLetter > pcdialogText5.Length)
                    {
                        dialogCurrentLetter = pcdialogText5.Length;
                    }
                    PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = pcdialogText5.Substring(0, dialogCurrentLetter);
                    PlayDuckDialogSFX(pcdialogText5.Length);
                }
            }

            rb.velocity = Vector2.zero;
            GetComponent<SpriteRenderer>().flipX = true;

            // Any of the three states DefaultPose5, RodUp6 or RodDown7 advances to StartTutorial7.
            if (PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.DefaultPose5) || PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.RodUp6) || PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.RodDown7))
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial7);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack11", transform.position, 0.4f);
            }
            aiState = 4;
        }
        else if (PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial7))
        {
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(true);

            if (PlayerControllerReference.isMobile == true)
            {
                if (dialogCurrentLetter > dialogText6.Length)
                {
                    dialogCurrentLetter = dialogText6.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = dialogText6.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(dialogText6.Length);
            }
            else
            {
                if (dialogCurrentLetter > pcdialogText6.Length)
                {
                    dialogCurrentLetter = pcdialogText6.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = pcdialogText6.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(pcdialogText6.Length);
            }

            rb.velocity = Vector2.zero;

            // Netting8 ends this text and turns the tackle bar and quit button on.
            if (PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.Netting8))
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial8);
                dialogCounter = 0;
                dialogCurrentLetter = 0;

                PlayerControllerReference.referenceToTackleBar.SetActive(true);
                PlayerControllerReference.referenceQuitTutorialButton.SetActive(true);
            }
            aiState = 4;
        }
        else if (PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial8))
        {
            // This step shows the panel with empty text. If fishingState is still Netting8, the
            // very next step moves straight on to StartTutorial9.
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(true);
            PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = "";

            rb.velocity = Vector2.zero;

            if (PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.Netting8))
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial9);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack3", transform.position, 0.45f);
                counter = 0;
            }
            aiState = 4;
        }
        else if (PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial9))
        {
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(true);

            if (PlayerControllerReference.isMobile == true)
            {
                if (dialogCurrentLetter > dialogText7.Length)
                {
                    dialogCurrentLetter = dialogText7.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = dialogText7.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(dialogText7.Length);
            }
            else
            {
                if (dialogCurrentLetter > pcdialogText7.Length)
                {
                    dialogCurrentLetter = pcdialogText7.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = pcdialogText7.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(pcdialogText7.Length);
            }

            rb.velocity = Vector2.zero;
            // counter passes 420 on its 421st step, which is 8.42 s at a 0.02 s step, before the
            // final text appears.
            counter++;

            if(counter > 420)
            {
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.StartTutorial10);
                dialogCounter = 0;
                dialogCurrentLetter = 0;
                PlayerControllerReference.referenceAudioScript.PlaySFX("Quack3", transform.position, 0.45f);
                counter = 0;
            }
            aiState = 4;
        }
        else if(PlayerControllerReference.tutorialState.Equals(PlayerController.tutorialStates.StartTutorial10))
        {
            PlayerControllerReference.referenceToTutorial_DuckPhrases.SetActive(true);

            if (PlayerControllerReference.isMobile == true)
            {
                if (dialogCurrentLetter > dialogText8.Length)
                {
                    dialogCurrentLetter = dialogText8.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = dialogText8.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(dialogText8.Length);
            }
            else
            {
                if (dialogCurrentLetter > pcdialogText8.Length)
                {
                    dialogCurrentLetter = pcdialogText8.Length;
                }
                PlayerControllerReference.referenceToTutorial_DuckPhrasesText.text = pcdialogText8.Substring(0, dialogCurrentLetter);
                PlayDuckDialogSFX(pcdialogText8.Length);
            }

            rb.velocity = Vector2.zero;
            counter++;
            // After another 421 steps the tutorial ends. It is marked complete, the tutorial and
            // fishing states return to Nothing, the map select screen opens and the tutorial fish
            // is removed.
            if (counter > 420)
            {
                PlayerControllerReference.completedTutorial = true;
                PlayerControllerReference.ChangeTutorialState(PlayerController.tutorialStates.Nothing);
                PlayerControllerReference.ChangeGUIState(PlayerController.guiStates.SelectMapScreen);
                PlayerControllerReference.ChangeFishingState((int)PlayerController.fishingStates.Nothing);
                PlayerControllerReference.QuitTutorialDeleteFish();
                dialogCounter = 0;
                dialogCurrentLetter = 0;
            }
            aiState = 4;
        }

        // Runs after every branch. When no branch matched, the Animator receives the last aiState
        // again.
        anim.SetInteger("aiState", aiState);
    }
}
