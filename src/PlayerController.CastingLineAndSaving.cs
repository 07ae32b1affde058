/*
 * Handles the fishing rod's on-screen state, the aim and landing point of a cast, and saving and
 * loading the global save file. SetCastingAngle turns the mouse position into an angle, clamps it
 * to a 90-degree cone for the current facingDirection, and stores both the angle and its unit
 * vector in resultingV2. SetBaitInWaterAfterDelay later reads resultingV2 and castingPower to find
 * the landing point and then moves the fishing state on. SetLinePosition places the start of the
 * line renderer and swaps GUI rod sprites from facingDirection, rodState and fishingState.
 * DoSaveGlobalGameInformation and DoLoadGlobalGameInformation copy the same set of fields to and
 * from one JSON file per save slot, and the load then reapplies mayfly state and tackle.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO;

public partial class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Sets the line's first point (index 0) to the rod tip for the current facing and rod pose,
    /// and updates the GUI rod sprites to match. The four offsets are fields, so a facingDirection
    /// outside 0 to 3 keeps the offsets from the previous call.
    /// </summary>
    public void SetLinePosition()
    {
      // The line object is only re-enabled once delayAfterFinishedCastingCounter is zero or more.
      // SetBaitInWaterAfterDelay sets it to 0 on a successful cast and hides the line before its
      // wait.
      if (delayAfterFinishedCastingCounter >= 0)
      {
        fishingLineObj.SetActive(true);
      } //TURN LINE BACK ON WITH A DELAY; BAITINWATER WILL SHUT IT BACK OFF AFTERWARDS WHEN NEEDED

    
        // Each facing sets four rod-tip offsets, relative to the player's position in world units:
        // neutral, up, down and straight. Only one of them is used in a given frame, chosen below
        // by fishingState and rodState.
        if (facingDirection == 0) //RIGHT
        {
            //NEUTRAL
            rodNeutralLineOffset = new Vector2(0.141f, 0.4148f);
            //UP
            rodUpLineOffset = new Vector2(0.075f, 0.418f);
            //DOWN
            rodDownLineOffset = new Vector2(0.2790f, 0.1709f);
            //STRAIGHT
            rodStraightLineOffset = new Vector2(0.2352f, 0.3518f);


        }

        // This test starts its own if/else-if chain, separate from the facing-0 test above it, so
        // for facing 0 none of these branches run and the facing-0 offsets stand.
        if (facingDirection == 1) //LEFT
        {
            //NEUTRAL
            rodNeutralLineOffset = new Vector2(-0.1101f, 0.435f);
            //UP
            rodUpLineOffset = new Vector2(-0.05932f, 0.455f);
            rodDownLineOffset = new Vector2(-0.1941f, 0.0399f);
            rodStraightLineOffset = new Vector2(-0.1183f, 0.0066f);

        }
        else if (facingDirection == 2) //DOWN
        {
            //NEUTRAL
            rodNeutralLineOffset = new Vector2(-0.18f, 0.42f);
            //UP
            rodUpLineOffset = new Vector2(-0.11f, 0.42f);
            

            //DOWN
            rodDownLineOffset = new Vector2(-0.26f, 0.22f);
            //STRAIGHT
            rodStraightLineOffset = new Vector2(-0.27f, 0.11f);

        }
        else if (facingDirection == 3) //UP
        {
            //NEUTRAL
            rodNeutralLineOffset = new Vector2(0.18f, 0.42f);
            //UP
            rodUpLineOffset = new Vector2(0.11f, 0.42f);

            //DOWN
            rodDownLineOffset = new Vector2(0.26f, 0.22f);
            //STRAIGHT
            rodStraightLineOffset = new Vector2(0.27f, 0.11f);
        }

        // In the RodUp6 state, rodState picks both the line anchor and three sprites. For children
        // 1, 2 and 3 of referenceToUpMidDownRod, state 0 uses sprites 0, 4 and 2, state 1 uses 0,
        // 1 and 5, and state 2 uses 3, 1 and 2. Any other rodState value leaves the line and the
        // sprites as they were.
        if (fishingState.Equals(fishingStates.RodUp6))
        {




            if (rodState == 0)
            {
                // The anchor is the player's position plus the offset, at z = -0.1. For example,
                // facing 0 with the player at (2, 1) gives (2.141, 1.4148, -0.1).
                line.SetPosition(0, new Vector3(this.transform.position.x + rodNeutralLineOffset.x, this.transform.position.y + rodNeutralLineOffset.y, -0.1f));
                //GUI TO RIGHT CLOSED
                GUIRodReference.GetComponent<Image>().sprite = GUIRodSprites[9];

                //rod is [0]
                referenceToUpMidDownRod.transform.GetChild(1).GetComponent<Image>().sprite = UpMidDownRodSprites[0];
                //mid is [4]
                referenceToUpMidDownRod.transform.GetChild(2).GetComponent<Image>().sprite = UpMidDownRodSprites[4];
                //bot is [2]
                referenceToUpMidDownRod.transform.GetChild(3).GetComponent<Image>().sprite = UpMidDownRodSprites[2];
            }
            else if (rodState == 1)
            {
                line.SetPosition(0, new Vector3(this.transform.position.x + rodUpLineOffset.x, this.transform.position.y + rodUpLineOffset.y, -0.1f));
                //GUI TO RIGHT UP
                GUIRodReference.GetComponent<Image>().sprite = GUIRodSprites[10];

                //rod is [0]
                referenceToUpMidDownRod.transform.GetChild(1).GetComponent<Image>().sprite = UpMidDownRodSprites[0];
                //mid is [1]
                referenceToUpMidDownRod.transform.GetChild(2).GetComponent<Image>().sprite = UpMidDownRodSprites[1];
                //bot is [5]
                referenceToUpMidDownRod.transform.GetChild(3).GetComponent<Image>().sprite = UpMidDownRodSprites[5];

            }
            else if (rodState == 2)
            {
                line.SetPosition(0, new Vector3(this.transform.position.x + rodDownLineOffset.x, this.transform.position.y + rodDownLineOffset.y, -0.1f));
                //GUI TO RIGHT DOWN
                GUIRodReference.GetComponent<Image>().sprite = GUIRodSprites[11];
            
                //rod is [3]
                referenceToUpMidDownRod.transform.GetChild(1).GetComponent<Image>().sprite = UpMidDownRodSprites[3];
                //mid is [1]
             referenceToUpMidDownRod.transform.GetChild(2).GetComponent<Image>().sprite = UpMidDownRodSprites[1];
                //bot is [2]
             referenceToUpMidDownRod.transform.GetChild(3).GetComponent<Image>().sprite = UpMidDownRodSprites[2];
            }

        }
        else
        {
            // Every state other than RodUp6 anchors the line at the straight-rod offset. Only the
            // GUI sprite depends on whether the state is WaitingToBite4.
            line.SetPosition(0, new Vector3(this.transform.position.x + rodStraightLineOffset.x, this.transform.position.y + rodStraightLineOffset.y, -0.1f));

            if (fishingState.Equals(fishingStates.WaitingToBite4)) //WAITING FOR HIT
            {
                    // Index 10 is the same GUI sprite that rodState 1 uses in RodUp6.
                    GUIRodReference.GetComponent<Image>().sprite = GUIRodSprites[10];//STRAIGHT BUT CLOSED FIST!
            }
            else
            {
                GUIRodReference.GetComponent<Image>().sprite = GUIRodSprites[0];
            }
        }
    }


    /// <summary>
    /// Returns the vector's direction in degrees in the range 0 up to but not including 360, with 0
    /// along +x and counting counter-clockwise. Atan2 gives -180 to 180, and adding 360 then taking
    /// the remainder moves negatives into range. For example, (0, -1) gives -90 + 360 = 270, and
    /// (1, 0) gives 360 % 360 = 0.
    /// </summary>
    public float Vector2ToDegrees(Vector2 temp)
    {
        return (float)((Math.Atan2(temp.y, temp.x) * 180 / Math.PI + 360) % 360);


    }

    /// <summary>
    /// Despite its name, returns the difference vector from V2_1 to V2_2, not a length. For
    /// example, (1, 1) to (4, 3) gives (3, 2).
    /// </summary>
    public Vector2 V2DistanceBetweenTwoVector2s(Vector2 V2_1, Vector2 V2_2)
    {
        return new Vector2(V2_2.x - V2_1.x, V2_2.y - V2_1.y);
    }


    /// <summary>
    /// Inverse of Vector2ToDegrees: builds a unit vector from an angle in degrees. For example, 90
    /// gives roughly (0, 1). Angles of 360 or more wrap, so 450 gives the same vector as 90.
    /// </summary>
    public Vector2 DegreesToV2(float temp)
    {
        return new Vector2((float)System.Math.Cos((double)temp * Mathf.Deg2Rad), (float)System.Math.Sin((double)temp * Mathf.Deg2Rad));

    }


    /// <summary>
    /// Works out finalCastingAngle and its unit vector resultingV2, then rotates
    /// castingAngleReference to match. By default the angle comes from the mouse relative to the
    /// player and is forced into a 90-degree cone chosen by facingDirection. With customAngle set,
    /// customAngleAmt is used as given and no clamping happens.
    /// </summary>
    public void SetCastingAngle(bool customAngle = false, float customAngleAmt = 0f)
    {
        // The mouse's screen position is turned into world space through cameraReference, and only
        // x and y are kept.
        Vector3 v3 = Input.mousePosition;
        v3 = cameraReference.ScreenToWorldPoint(v3);
        Vector2 v2 = new Vector2(v3.x, v3.y);
        // Aim is measured from 0.03 units above the player's position, not from the player's
        // position itself.
        Vector2 aimOriginV2 = new Vector2(transform.position.x, transform.position.y + 0.03f);
        resultingV2 = V2DistanceBetweenTwoVector2s(aimOriginV2, v2);
        // If the mouse sits exactly on the aim origin, Normalize leaves a zero vector and Atan2(0,
        // 0) gives an angle of 0, which the facing rules below then clamp.
        resultingV2.Normalize();
        finalCastingAngle = Vector2ToDegrees(resultingV2);

        // The custom branch sets the rotation here. The two statements after the if/else then
        // recompute resultingV2 and the rotation from the same angle, so both paths end in the
        // same state.
        if (customAngle)
        {
            finalCastingAngle = customAngleAmt;
            resultingV2 = DegreesToV2(finalCastingAngle);
            castingAngleReference.transform.rotation = Quaternion.Euler(0f, 0f, (finalCastingAngle - 90f));
        }
        else
        {
            // Facing 0 keeps results in 45 to 135 degrees. Angles just outside that cone snap to
            // its nearer edge, and 225 to 315 is turned around by 180 degrees. The checks run in
            // order, and each snapped value falls outside every later range, so at most one check
            // changes the angle. For example, 180 first matches 135 to 180 and becomes 135.
            if (facingDirection == 0)
            {
                castingAngleReference.transform.localPosition = new Vector3(0f, 0f, 0f);

                if (finalCastingAngle >= 0f && finalCastingAngle <= 45f)
                {
                    finalCastingAngle = 45f;
                }
                if (finalCastingAngle >= 135f && finalCastingAngle <= 180f)
                {
                    finalCastingAngle = 135f;
                }

                // Mouse angles of 180 to 225 snap to 45, the far edge of the cone, not to 135.
                if (finalCastingAngle >= 180f && finalCastingAngle <= 225f)
                {

                    finalCastingAngle = 45f;
                }

                if (finalCastingAngle >= 315f && finalCastingAngle <= 360f)
                {
                    finalCastingAngle = 135f;
                }

                if (finalCastingAngle >= 225f && finalCastingAngle <= 315f)
                {
                    // The result goes past 360. For example, 270 becomes 450. That is fine,
                    // because DegreesToV2 and Quaternion.Euler both treat 450 like 90.
                    finalCastingAngle = finalCastingAngle + 180f;
                }
            }

            else if (facingDirection == 1)
            {
                castingAngleReference.transform.localPosition = new Vector3(0f, 0f, 0f);

                //CHEESEY SNAPS
                if (finalCastingAngle >= 180f && finalCastingAngle <= 225f)
                {


                    finalCastingAngle = 225f;
                }

                if (finalCastingAngle >= 315f && finalCastingAngle <= 360f)
                {
                    finalCastingAngle = 315f;
                }

                if (finalCastingAngle >= 135f && finalCastingAngle <= 180f)
                {

                    finalCastingAngle = 315f;
                }

                if (finalCastingAngle >= 0f && finalCastingAngle <= 45f)
                {
                    finalCastingAngle = 225f;
                }

                if (finalCastingAngle >= 45f && finalCastingAngle <= 135f)
                {

                    finalCastingAngle = finalCastingAngle + 180f;
                }
            }

            else if (facingDirection == 2)
            {
                castingAngleReference.transform.localPosition = new Vector3(0f, 0f, 0f);

                // Facing 2 keeps results in 135 to 225 degrees. 90 to 135 and 270 to 315 snap to
                // 135, 225 to 270 and 45 to 90 snap to 225. Exactly 90 matches the first check and
                // becomes 135 before the 45 to 90 check is reached.
                if (finalCastingAngle <= 135f && finalCastingAngle >= 90f)
                {


                    finalCastingAngle = 135f;

                }

                if (finalCastingAngle >= 225f && finalCastingAngle <= 270f)
                {
                    finalCastingAngle = 225f;
                }

                if (finalCastingAngle <= 90f && finalCastingAngle >= 45f)
                {

                    finalCastingAngle = 225f;
                }

                if (finalCastingAngle >= 270f && finalCastingAngle <= 315f)
                {
                    finalCastingAngle = 135f;
                }

                if (finalCastingAngle >= 270f && finalCastingAngle <= 315f)
                {
                    finalCastingAngle = 135f;
                }


                // Angles on either side of 0 are turned around by 180. For example, 10 becomes
                // 190, and 350 becomes 530, which is the same direction as 170. Both land in the
                // 135 to 225 cone.
                if ((finalCastingAngle >= 0f && finalCastingAngle <= 45f) || (finalCastingAngle >= 315f && finalCastingAngle <= 360f))
                {


                    finalCastingAngle = finalCastingAngle + 180f;

                }


            }


            else if (facingDirection == 3)
            {

                castingAngleReference.transform.localPosition = new Vector3(0f, 0f, 0f);


                // Facing 3 keeps results in the cone from 315 through 0 to 45 degrees. 45 to 90
                // and 225 to 270 snap to 45, 270 to 315 and 90 to 135 snap to 315, and 135 to 225
                // is turned around by 180.
                if (finalCastingAngle >= 45 && finalCastingAngle <= 90f)
                {


                    finalCastingAngle = 45f;

                }

                if (finalCastingAngle <= 315f && finalCastingAngle >= 270f)
                {


                    finalCastingAngle = 315f;
                }


                if (finalCastingAngle >= 90f && finalCastingAngle <= 135f)
                {

                    finalCastingAngle = 315f;
                }




                if (finalCastingAngle <= 270f && finalCastingAngle >= 225f)
                {

                    finalCastingAngle = 45f;

                }


                if (finalCastingAngle >= 135f && finalCastingAngle <= 225f)
                {

                    // For example, 180 becomes 360, which points along +x like 0, and 200 becomes
                    // 380, which is the same direction as 20.
                    finalCastingAngle = finalCastingAngle + 180f;

                }


            }
        }



        // resultingV2 is the unit aim direction that SetBaitInWaterAfterDelay multiplies by
        // castingPower to find where the bait lands.
        resultingV2 = DegreesToV2(finalCastingAngle);
        // Subtracting 90 means an angle of 90 (straight +y) gives zero rotation, so the reference
        // object is rotated relative to pointing along +y.
        castingAngleReference.transform.rotation = Quaternion.Euler(0f, 0f, (finalCastingAngle - 90f));
    }

    /// <summary>
    /// Stores the angle and rotates castingAngleBoundsReference with the same minus-90 convention
    /// as castingAngleReference, so a given angle rotates both objects by the same amount.
    /// </summary>
    public void SetCastingBoundsAngle(float angle) //THIS MAKES THAT CASTING BOUND ANGLE QUAD THAT FOLLOWS THE LINE, SEEN ON THE FLIP SIDE OF THE RODS.
    {
        castingAngleBoundsDegrees = angle;
        castingAngleBoundsReference.transform.rotation = Quaternion.Euler(0f, 0f, (castingAngleBoundsDegrees - 90f));
    }

    /// <summary>
    /// Starts the landing step with a fixed 0.2-second wait. The coroutine runs on this component,
    /// so disabling or destroying it stops the coroutine before the bait is placed.
    /// </summary>
    public void StartSetBaitInWaterAfterDelayCoroutine()
    {
        StartCoroutine( SetBaitInWaterAfterDelay(0.2f) ); // WAIT FOR PLAYER TO BRING ROD BACK TO NEUTRAL, THEN SHOW WHERE THE BAIT FALLS TO THE WATER; LIMIT INPUT WHILE CHARGING
    }

    /// <summary>
    /// Hides the line, waits, then tries to place the bait at the cast's landing point. A landing
    /// point in water enters the BaitInWater13 state; a landing point on land cancels the cast and
    /// returns to free roam.
    /// </summary>
    IEnumerator SetBaitInWaterAfterDelay(float waitTime)
    {
      while (true)
      {
        // The line stays hidden during the wait and is turned back on only if the bait lands in
        // water.
        fishingLineObj.SetActive(false); //SHUT OFF AFTER FIRST CAST, TOO CLOSE TO POSITION REFERENCE, WILL BLOCK CASTED LINE

        // resultingV2 and castingPower are read after the wait, so changes made to them during the
        // wait decide where the bait lands.
        yield return new WaitForSeconds(waitTime);
        Vector3 tempV3 = new Vector3(0f, 0f, 0f);
        if (owned_FlyRodMedium)
        {
          // Landing point = player position + aim direction × castingPower, with z set to 0. For
          // example, player (1, 2), resultingV2 (0, 1) and castingPower 3 give (1, 5, 0). The
          // factor of 1 makes this branch give the same result as the other one.
          tempV3 = new Vector3(transform.position.x + (resultingV2.x * (castingPower * 1f)), transform.position.y + (resultingV2.y * (castingPower * 1f)), 0f);
            // Any tutorial state above None0 ignores aim and power and uses a fixed landing point
            // instead.
            if (tutorialState > tutorialStates.None0) //STATIC POSITION IF THE TUTORIAL
            {
              tempV3 = new Vector3(3.26f, 3.946f, 0f);
            }
        }
        else
        {
          tempV3 = new Vector3(transform.position.x + (resultingV2.x * castingPower), transform.position.y + (resultingV2.y * castingPower), 0f);
            if (tutorialState > tutorialStates.None0) //STATIC POSITION IF THE TUTORIAL
            {
              tempV3 = new Vector3(3.26f, 3.946f, 0f);
            }
        }

        // Only the x and y of the landing point are tested for water; 0.05 is passed through as
        // the check's second argument.
        if (CheckIfPositionV2HasWater(new Vector2(tempV3.x, tempV3.y), 0.05f))
        {
        // The bait marker is placed at the computed point before the state change, so code that
        // reacts to BaitInWater13 sees it already in position.
        BaitInWaterReference.transform.position = tempV3; //SET BASED ON V2 CAST LOCATION
        //AM I ACTUALLY IN THE WATER? OR STILL ON LAND
        ChangeFishingState((int)fishingStates.BaitInWater13);
        // Each landing restarts the spook period from a counter of 0.
        baitInSpookMode = true;
        baitInSpookModeCounter = 0;
        delayAfterFinishedCastingCounter = 0; //CAN CAST AGAIN ASAP

        fishingLineObj.SetActive(true); //TURN ON AFTER DELAY

        distanceFromPlayerToBaitInWater = Math.Abs(Vector2.Distance((Vector2)transform.position, (Vector2)tempV3)); //STORE FOR WATER FREEZING
        }
        else
        {
            // A land landing clears completedCast and returns the GUI and fishing state to their
            // resting modes, with the No30 text phrase.
            completedCast = false;

                ChangeGUIState(guiStates.BackToFreeRoam200);

                ChangeFishingState((int)fishingStates.LeftHandResting10);
                SetTextPhrasesState((int)textPhrasesStates.No30);
        }

        // StopAllCoroutines ends this coroutine along with every other coroutine started on this
        // MonoBehaviour.
        StopAllCoroutines();
      }
        
    }

   
    /// <summary>
    /// Puts a space before each capital letter that doesn't already follow a space, for example
    /// "RainbowTrout" becomes "Rainbow Trout". The first character is copied without checking, so
    /// an empty string throws at text[0], and a null string throws on text.Length.
    /// </summary>
    private string AddSpacesToSentence(string text)
    {
        StringBuilder sb = new StringBuilder(text.Length * 2);
        sb.Append(text[0]);
        for (int i = 1; i < text.Length; i++)
        {
            // Checking the previous character stops a second space from being added, so "Rainbow
            // Trout" stays as it is.
            if (char.IsUpper(text[i]) && text[i - 1] != ' ')
                sb.Append(' ');
            sb.Append(text[i]);
        }
        return sb.ToString();
    }


    /// <summary>
    /// Unity calls this when the application quits. The body is empty, so nothing is saved at that
    /// point.
    /// </summary>
    void OnApplicationQuit() //for testing
    {
        
    }
   

    /// <summary>
    /// Copies progress, settings, owned items, per-species records, cave pickups and mayfly timing
    /// into a GlobalGameInformationToSave and writes it as JSON to the per-slot file. For example,
    /// slot "0" writes GlobalGameInformation_0.json in Application.persistentDataPath. Any existing
    /// file is overwritten, and file errors are not caught here.
    /// </summary>
    public void DoSaveGlobalGameInformation(string saveFileNumber = "0")
    {
        // A new object is built on every save, so only the fields assigned below reach the file.
        // Any field not copied here keeps the save class's default.
        GlobalGameInformationToSave1 = new GlobalGameInformationToSave();
        GlobalGameInformationToSave1.agreedToPrivacyPolicyAndTermsOfService = agreedToPrivacyPolicyAndTermsOfService;
        GlobalGameInformationToSave1.completedTutorial = completedTutorial;

        GlobalGameInformationToSave1.audioMuted = audioMuted;
        GlobalGameInformationToSave1.vibrationMuted = vibrationMuted;
        GlobalGameInformationToSave1.tackleSelected = tackleSelected;

        GlobalGameInformationToSave1.exp = exp;
        GlobalGameInformationToSave1.gold = gold;
        GlobalGameInformationToSave1.totalGoldEverEarned = totalGoldEverEarned;

        GlobalGameInformationToSave1.owned_DryFly = owned_DryFly;
        GlobalGameInformationToSave1.owned_Streamer = owned_Streamer;
        GlobalGameInformationToSave1.owned_WetFly = owned_WetFly;

        GlobalGameInformationToSave1.owned_WadingBoots = owned_WadingBoots;

        GlobalGameInformationToSave1.owned_FlyRodLight = owned_FlyRodLight;
        GlobalGameInformationToSave1.owned_FlyRodMedium = owned_FlyRodMedium;

        GlobalGameInformationToSave1.owned_Flashlight = owned_Flashlight;

        GlobalGameInformationToSave1.owned_Sunglasses = owned_Sunglasses;

        GlobalGameInformationToSave1.owned_FishIDGuide = owned_FishIDGuide;
        GlobalGameInformationToSave1.owned_FishingGuide = owned_FishingGuide;

        GlobalGameInformationToSave1.owned_WinterCoat = owned_WinterCoat;
        GlobalGameInformationToSave1.owned_BoneBracelet = owned_BoneBracelet;


        ////ACHIVEMENTS
        GlobalGameInformationToSave1.achievements_TotalNumberOfFishCaught = achievements_TotalNumberOfFishCaught;
        GlobalGameInformationToSave1.achievements_SpottedBigfoot = achievements_SpottedBigfoot;

        //FISH BEST RECORDS
        //RAINBOW
        GlobalGameInformationToSave1.RainbowTrout_BiggestRecordedFishLb = RainbowTrout_BiggestRecordedFishLb;
        GlobalGameInformationToSave1.RainbowTrout_BiggestRecordedFishOz = RainbowTrout_BiggestRecordedFishOz;
        GlobalGameInformationToSave1.RainbowTrout_BiggestRecordedLocationCaught = RainbowTrout_BiggestRecordedLocationCaught;
        GlobalGameInformationToSave1.RainbowTrout_BiggestRecordedQuadrantCaught = RainbowTrout_BiggestRecordedQuadrantCaught;
        // Size enums are stored as their int values and cast back to LiveFish.fishSizes on load,
        // so reordering that enum would change what older files load as.
        GlobalGameInformationToSave1.RainbowTroutSize = (int)RainbowTroutSize;

        //CUTTHROAT
        GlobalGameInformationToSave1.CutthroatTrout_BiggestRecordedFishLb = CutthroatTrout_BiggestRecordedFishLb;
        GlobalGameInformationToSave1.CutthroatTrout_BiggestRecordedFishOz = CutthroatTrout_BiggestRecordedFishOz;
        GlobalGameInformationToSave1.CutthroatTrout_BiggestRecordedLocationCaught = CutthroatTrout_BiggestRecordedLocationCaught;
        GlobalGameInformationToSave1.CutthroatTrout_BiggestRecordedQuadrantCaught = CutthroatTrout_BiggestRecordedQuadrantCaught;
        GlobalGameInformationToSave1.CutthroatTroutSize = (int)CutthroatTroutSize;

        //BROWN
        GlobalGameInformationToSave1.BrownTrout_BiggestRecordedFishLb = BrownTrout_BiggestRecordedFishLb;
        GlobalGameInformationToSave1.BrownTrout_BiggestRecordedFishOz = BrownTrout_BiggestRecordedFishOz;
        GlobalGameInformationToSave1.BrownTrout_BiggestRecordedLocationCaught = BrownTrout_BiggestRecordedLocationCaught;
        GlobalGameInformationToSave1.BrownTrout_BiggestRecordedQuadrantCaught = BrownTrout_BiggestRecordedQuadrantCaught;
        GlobalGameInformationToSave1.BrownTroutSize = (int)BrownTroutSize;

        //BROOK
        GlobalGameInformationToSave1.BrookTrout_BiggestRecordedFishLb = BrookTrout_BiggestRecordedFishLb;
        GlobalGameInformationToSave1.BrookTrout_BiggestRecordedFishOz = BrookTrout_BiggestRecordedFishOz;
        GlobalGameInformationToSave1.BrookTrout_BiggestRecordedLocationCaught = BrookTrout_BiggestRecordedLocationCaught;
        GlobalGameInformationToSave1.BrookTrout_BiggestRecordedQuadrantCaught = BrookTrout_BiggestRecordedQuadrantCaught;
        GlobalGameInformationToSave1.BrookTroutSize = (int)BrookTroutSize;

        //GOLDEN
        GlobalGameInformationToSave1.GoldenTrout_BiggestRecordedFishLb = GoldenTrout_BiggestRecordedFishLb;
        GlobalGameInformationToSave1.GoldenTrout_BiggestRecordedFishOz = GoldenTrout_BiggestRecordedFishOz;
        GlobalGameInformationToSave1.GoldenTrout_BiggestRecordedLocationCaught = GoldenTrout_BiggestRecordedLocationCaught;
        GlobalGameInformationToSave1.GoldenTrout_BiggestRecordedQuadrantCaught = GoldenTrout_BiggestRecordedQuadrantCaught;
        GlobalGameInformationToSave1.GoldenTroutSize = (int)GoldenTroutSize;

        //GRAYLING
        GlobalGameInformationToSave1.Grayling_BiggestRecordedFishLb = Grayling_BiggestRecordedFishLb;
        GlobalGameInformationToSave1.Grayling_BiggestRecordedFishOz = Grayling_BiggestRecordedFishOz;
        GlobalGameInformationToSave1.Grayling_BiggestRecordedLocationCaught = Grayling_BiggestRecordedLocationCaught;
        GlobalGameInformationToSave1.Grayling_BiggestRecordedQuadrantCaught = Grayling_BiggestRecordedQuadrantCaught;
        GlobalGameInformationToSave1.GraylingSize = (int)GraylingSize;

        //WHITESUCKER
        GlobalGameInformationToSave1.WhiteSucker_BiggestRecordedFishLb = WhiteSucker_BiggestRecordedFishLb;
        GlobalGameInformationToSave1.WhiteSucker_BiggestRecordedFishOz = WhiteSucker_BiggestRecordedFishOz;
        GlobalGameInformationToSave1.WhiteSucker_BiggestRecordedLocationCaught = WhiteSucker_BiggestRecordedLocationCaught;
        GlobalGameInformationToSave1.WhiteSucker_BiggestRecordedQuadrantCaught = WhiteSucker_BiggestRecordedQuadrantCaught;
        GlobalGameInformationToSave1.WhiteSuckerSize = (int)WhiteSuckerSize;

        //WHITEFISH
        GlobalGameInformationToSave1.Whitefish_BiggestRecordedFishLb = Whitefish_BiggestRecordedFishLb;
        GlobalGameInformationToSave1.Whitefish_BiggestRecordedFishOz = Whitefish_BiggestRecordedFishOz;
        GlobalGameInformationToSave1.Whitefish_BiggestRecordedLocationCaught = Whitefish_BiggestRecordedLocationCaught;
        GlobalGameInformationToSave1.Whitefish_BiggestRecordedQuadrantCaught = Whitefish_BiggestRecordedQuadrantCaught;
        GlobalGameInformationToSave1.WhitefishSize = (int)WhitefishSize;

        //LAKE
        GlobalGameInformationToSave1.LakeTrout_BiggestRecordedFishLb = LakeTrout_BiggestRecordedFishLb;
        GlobalGameInformationToSave1.LakeTrout_BiggestRecordedFishOz = LakeTrout_BiggestRecordedFishOz;
        GlobalGameInformationToSave1.LakeTrout_BiggestRecordedLocationCaught = LakeTrout_BiggestRecordedLocationCaught;
        GlobalGameInformationToSave1.LakeTrout_BiggestRecordedQuadrantCaught = LakeTrout_BiggestRecordedQuadrantCaught;
        GlobalGameInformationToSave1.LakeTroutSize = (int)LakeTroutSize;


        ////CAVES
        GlobalGameInformationToSave1.pickedUp5GoldInRockyCanyonCave = pickedUp5GoldInRockyCanyonCave;
        GlobalGameInformationToSave1.pickedUp3GoldInRedrockCanyonCave = pickedUp3GoldInRedrockCanyonCave;
        GlobalGameInformationToSave1.pickedUp2GoldInAlpineLakeCave = pickedUp2GoldInAlpineLakeCave;
        GlobalGameInformationToSave1.pickedUp2GoldInAlpineLakeCave2 = pickedUp2GoldInAlpineLakeCave2;
        GlobalGameInformationToSave1.pickedUp2GoldInAlpineLakeCave3 = pickedUp2GoldInAlpineLakeCave3;
        GlobalGameInformationToSave1.pickedUp2GoldInAlpineLakeCave4 = pickedUp2GoldInAlpineLakeCave4;
        GlobalGameInformationToSave1.pickedUp2GoldInAlpineLakeCave5 = pickedUp2GoldInAlpineLakeCave5;


        ////VITAL GAME ELEMENTS - TIME, MAYFLY
        GlobalGameInformationToSave1.clockCounterSinceMayflyActivated = clockCounterSinceMayflyActivated;
        GlobalGameInformationToSave1.lengthOfMayFlyInMinutes = lengthOfMayFlyInMinutes;
        GlobalGameInformationToSave1.mayflyIsActive = mayflyIsActive;

        //PREFS.SETINTS  etc can only hold ints, use JSON to store what's loaded



        string jsonData = JsonUtility.ToJson(GlobalGameInformationToSave1);
        // The path is built by plain string concatenation, and DeleteGlobalGameInformation and
        // DoLoadGlobalGameInformation build the same name, so all three must stay in step.
        System.IO.File.WriteAllText(Application.persistentDataPath + "/GlobalGameInformation_" + saveFileNumber + ".json", jsonData);
    }

    /// <summary>
    /// Removes the slot's file if it exists and then resets the game. The reset runs even when
    /// there was no file to delete.
    /// </summary>
    public void DeleteGlobalGameInformation(string saveFileNumber)
    {
        string path = Application.persistentDataPath + "/GlobalGameInformation_" + saveFileNumber + ".json";
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        // Runs after the delete, so a load of the same slot afterwards finds no file and leaves
        // the reset state in place.
        ResetGameToDefault();
    }

    /// <summary>
    /// Reads the slot's JSON and copies each stored field back onto this controller, then applies
    /// mayfly state and equips the saved tackle. Any exception is swallowed, and fields assigned
    /// before the exception keep their new values. A missing file makes ReadAllText throw, so
    /// nothing changes.
    /// </summary>
    public void DoLoadGlobalGameInformation(string saveFileNumber)
    {
        try
        {

            string loadedString = System.IO.File.ReadAllText(Application.persistentDataPath + "/GlobalGameInformation_" + saveFileNumber + ".json");

            // An empty file skips the load and keeps the current values.
            if (loadedString != null && loadedString.Length > 0)
            {
                // With JsonUtility, a field that is absent from an older file keeps the value a
                // new GlobalGameInformationToSave starts with.
                GlobalGameInformationToSave loadedGlobalGameInformationToSave = JsonUtility.FromJson<GlobalGameInformationToSave>(loadedString);


                if (loadedGlobalGameInformationToSave != null)
                {

                    agreedToPrivacyPolicyAndTermsOfService = loadedGlobalGameInformationToSave.agreedToPrivacyPolicyAndTermsOfService;
                    completedTutorial = loadedGlobalGameInformationToSave.completedTutorial;
                    audioMuted = loadedGlobalGameInformationToSave.audioMuted;
                    vibrationMuted = loadedGlobalGameInformationToSave.vibrationMuted;
                    tackleSelected = loadedGlobalGameInformationToSave.tackleSelected;
                    exp = loadedGlobalGameInformationToSave.exp;
                    gold = loadedGlobalGameInformationToSave.gold;
                    totalGoldEverEarned = loadedGlobalGameInformationToSave.totalGoldEverEarned;
                    owned_DryFly = loadedGlobalGameInformationToSave.owned_DryFly;
                    owned_Streamer = loadedGlobalGameInformationToSave.owned_Streamer;
                    owned_WetFly = loadedGlobalGameInformationToSave.owned_WetFly;
                    owned_WadingBoots = loadedGlobalGameInformationToSave.owned_WadingBoots;
                    owned_FlyRodLight = loadedGlobalGameInformationToSave.owned_FlyRodLight;
                    owned_FlyRodMedium = loadedGlobalGameInformationToSave.owned_FlyRodMedium;
                    owned_Flashlight = loadedGlobalGameInformationToSave.owned_Flashlight;
                    owned_Sunglasses = loadedGlobalGameInformationToSave.owned_Sunglasses;
                    owned_FishIDGuide = loadedGlobalGameInformationToSave.owned_FishIDGuide;
                    owned_FishingGuide = loadedGlobalGameInformationToSave.owned_FishingGuide;
                    owned_WinterCoat = loadedGlobalGameInformationToSave.owned_WinterCoat;
                    owned_BoneBracelet = loadedGlobalGameInformationToSave.owned_BoneBracelet;

                    ////ACHIVEMENTS
                    achievements_TotalNumberOfFishCaught = loadedGlobalGameInformationToSave.achievements_TotalNumberOfFishCaught;
                    achievements_SpottedBigfoot = loadedGlobalGameInformationToSave.achievements_SpottedBigfoot;

                    RainbowTrout_BiggestRecordedFishLb = loadedGlobalGameInformationToSave.RainbowTrout_BiggestRecordedFishLb;
                    RainbowTrout_BiggestRecordedFishOz = loadedGlobalGameInformationToSave.RainbowTrout_BiggestRecordedFishOz;
                    RainbowTrout_BiggestRecordedLocationCaught = loadedGlobalGameInformationToSave.RainbowTrout_BiggestRecordedLocationCaught;
                    RainbowTrout_BiggestRecordedQuadrantCaught = loadedGlobalGameInformationToSave.RainbowTrout_BiggestRecordedQuadrantCaught;
                    // Casts the saved int back to the enum with no range check, so an out-of-range
                    // number loads as an unnamed enum value.
                    RainbowTroutSize = (LiveFish.fishSizes)loadedGlobalGameInformationToSave.RainbowTroutSize;

                    CutthroatTrout_BiggestRecordedFishLb = loadedGlobalGameInformationToSave.CutthroatTrout_BiggestRecordedFishLb;
                    CutthroatTrout_BiggestRecordedFishOz = loadedGlobalGameInformationToSave.CutthroatTrout_BiggestRecordedFishOz;
                    CutthroatTrout_BiggestRecordedLocationCaught = loadedGlobalGameInformationToSave.CutthroatTrout_BiggestRecordedLocationCaught;
                    CutthroatTrout_BiggestRecordedQuadrantCaught = loadedGlobalGameInformationToSave.CutthroatTrout_BiggestRecordedQuadrantCaught;
                    CutthroatTroutSize = (LiveFish.fishSizes)loadedGlobalGameInformationToSave.CutthroatTroutSize;

                    BrownTrout_BiggestRecordedFishLb = loadedGlobalGameInformationToSave.BrownTrout_BiggestRecordedFishLb;
                    BrownTrout_BiggestRecordedFishOz = loadedGlobalGameInformationToSave.BrownTrout_BiggestRecordedFishOz;
                    BrownTrout_BiggestRecordedLocationCaught = loadedGlobalGameInformationToSave.BrownTrout_BiggestRecordedLocationCaught;
                    BrownTrout_BiggestRecordedQuadrantCaught = loadedGlobalGameInformationToSave.BrownTrout_BiggestRecordedQuadrantCaught;
                    BrownTroutSize = (LiveFish.fishSizes)loadedGlobalGameInformationToSave.BrownTroutSize;

                    BrookTrout_BiggestRecordedFishLb = loadedGlobalGameInformationToSave.BrookTrout_BiggestRecordedFishLb;
                    BrookTrout_BiggestRecordedFishOz = loadedGlobalGameInformationToSave.BrookTrout_BiggestRecordedFishOz;
                    BrookTrout_BiggestRecordedLocationCaught = loadedGlobalGameInformationToSave.BrookTrout_BiggestRecordedLocationCaught;
                    BrookTrout_BiggestRecordedQuadrantCaught = loadedGlobalGameInformationToSave.BrookTrout_BiggestRecordedQuadrantCaught;
                    BrookTroutSize = (LiveFish.fishSizes)loadedGlobalGameInformationToSave.BrookTroutSize;

                    GoldenTrout_BiggestRecordedFishLb = loadedGlobalGameInformationToSave.GoldenTrout_BiggestRecordedFishLb;
                    GoldenTrout_BiggestRecordedFishOz = loadedGlobalGameInformationToSave.GoldenTrout_BiggestRecordedFishOz;
                    GoldenTrout_BiggestRecordedLocationCaught = loadedGlobalGameInformationToSave.GoldenTrout_BiggestRecordedLocationCaught;
                    GoldenTrout_BiggestRecordedQuadrantCaught = loadedGlobalGameInformationToSave.GoldenTrout_BiggestRecordedQuadrantCaught;
                    GoldenTroutSize = (LiveFish.fishSizes)loadedGlobalGameInformationToSave.GoldenTroutSize;

                    Grayling_BiggestRecordedFishLb = loadedGlobalGameInformationToSave.Grayling_BiggestRecordedFishLb;
                    Grayling_BiggestRecordedFishOz = loadedGlobalGameInformationToSave.Grayling_BiggestRecordedFishOz;
                    Grayling_BiggestRecordedLocationCaught = loadedGlobalGameInformationToSave.Grayling_BiggestRecordedLocationCaught;
                    Grayling_BiggestRecordedQuadrantCaught = loadedGlobalGameInformationToSave.Grayling_BiggestRecordedQuadrantCaught;
                    GraylingSize = (LiveFish.fishSizes)loadedGlobalGameInformationToSave.GraylingSize;

                    WhiteSucker_BiggestRecordedFishLb = loadedGlobalGameInformationToSave.WhiteSucker_BiggestRecordedFishLb;
                    WhiteSucker_BiggestRecordedFishOz = loadedGlobalGameInformationToSave.WhiteSucker_BiggestRecordedFishOz;
                    WhiteSucker_BiggestRecordedLocationCaught = loadedGlobalGameInformationToSave.WhiteSucker_BiggestRecordedLocationCaught;
                    WhiteSucker_BiggestRecordedQuadrantCaught = loadedGlobalGameInformationToSave.WhiteSucker_BiggestRecordedQuadrantCaught;
                    WhiteSuckerSize = (LiveFish.fishSizes)loadedGlobalGameInformationToSave.WhiteSuckerSize;

                    Whitefish_BiggestRecordedFishLb = loadedGlobalGameInformationToSave.Whitefish_BiggestRecordedFishLb;
                    Whitefish_BiggestRecordedFishOz = loadedGlobalGameInformationToSave.Whitefish_BiggestRecordedFishOz;
                    Whitefish_BiggestRecordedLocationCaught = loadedGlobalGameInformationToSave.Whitefish_BiggestRecordedLocationCaught;
                    Whitefish_BiggestRecordedQuadrantCaught = loadedGlobalGameInformationToSave.Whitefish_BiggestRecordedQuadrantCaught;
                    WhitefishSize = (LiveFish.fishSizes)loadedGlobalGameInformationToSave.WhitefishSize;

                    LakeTrout_BiggestRecordedFishLb = loadedGlobalGameInformationToSave.LakeTrout_BiggestRecordedFishLb;
                    LakeTrout_BiggestRecordedFishOz = loadedGlobalGameInformationToSave.LakeTrout_BiggestRecordedFishOz;
                    LakeTrout_BiggestRecordedLocationCaught = loadedGlobalGameInformationToSave.LakeTrout_BiggestRecordedLocationCaught;
                    LakeTrout_BiggestRecordedQuadrantCaught = loadedGlobalGameInformationToSave.LakeTrout_BiggestRecordedQuadrantCaught;
                    LakeTroutSize = (LiveFish.fishSizes)loadedGlobalGameInformationToSave.LakeTroutSize;

                    pickedUp5GoldInRockyCanyonCave = loadedGlobalGameInformationToSave.pickedUp5GoldInRockyCanyonCave;
                    pickedUp3GoldInRedrockCanyonCave = loadedGlobalGameInformationToSave.pickedUp3GoldInRedrockCanyonCave;
                    pickedUp2GoldInAlpineLakeCave = loadedGlobalGameInformationToSave.pickedUp2GoldInAlpineLakeCave;
                    pickedUp2GoldInAlpineLakeCave2 = loadedGlobalGameInformationToSave.pickedUp2GoldInAlpineLakeCave2;
                    pickedUp2GoldInAlpineLakeCave3 = loadedGlobalGameInformationToSave.pickedUp2GoldInAlpineLakeCave3;
                    pickedUp2GoldInAlpineLakeCave4 = loadedGlobalGameInformationToSave.pickedUp2GoldInAlpineLakeCave4;
                    pickedUp2GoldInAlpineLakeCave5 = loadedGlobalGameInformationToSave.pickedUp2GoldInAlpineLakeCave5;

                    clockCounterSinceMayflyActivated = loadedGlobalGameInformationToSave.clockCounterSinceMayflyActivated;
                    lengthOfMayFlyInMinutes = loadedGlobalGameInformationToSave.lengthOfMayFlyInMinutes;
                    mayflyIsActive = loadedGlobalGameInformationToSave.mayflyIsActive;

                    // Mayfly state is reapplied after clockCounterSinceMayflyActivated and
                    // lengthOfMayFlyInMinutes are restored. The second argument is true on both
                    // paths.
                    if (mayflyIsActive)
                    {
                        SetMayflyState(true, true);
                    }
                    else
                    {
                        SetMayflyState(false, true);
                    }

                    // Equipping comes last, after tackleSelected and all the owned_ flags are
                    // loaded, so it sees the loaded values.
                    EquipTackle(tackleSelected);

                }

               
            }
               
        }
        catch (Exception )
        {
        }

    }
}
