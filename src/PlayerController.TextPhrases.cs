/*
 * Shows short, randomly varied player speech lines in a TextMeshPro object and switches a mayfly
 * hatch on or off. SetTextPhrasesState turns a phrase-state number into one line of text. On every
 * call it also resets the text colour to yellow and resets a counter value. Some states also bump
 * click counters, set a one-time flag or save global game information. SetMayflyState swaps the
 * hatch icon and draws a new random duration, and it restarts the hatch clock unless it is called
 * while loading. Both methods work only by writing fields shared with the rest of the partial
 * PlayerController class.
 */
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;

public partial class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Each case label casts a textPhrasesStates value to int so it can match the integer argument.
    /// A number with no matching case changes no text. The state field, counter and colour are
    /// still written before the switch, so such a call still resets them.
    /// </summary>
    public void SetTextPhrasesState(int tempState)
    {
        // Enum values compare by their underlying numbers. Once tutorialState is past firstLoad,
        // every request is forced to 0, which blanks the text. When tutorialState equals firstLoad
        // or lies before it, the requested state is kept.
        if ((tutorialStates)tutorialState > tutorialStates.firstLoad)
        {
            tempState = 0;
        }

        // The stored state is the value after the tutorial override, so it can be 0 even when a
        // phrase was requested.
        textPhrasesState = tempState;
        // Every call starts the counter at -10. The cold-weather cases near the end overwrite it
        // with -30, -90 or -120 after this line has run.
        counterTextPhrases = -10;
        // The RGB values (1, 1, 0) give yellow, and alpha stays at 1. This is set even when case 0
        // blanks the text.
        TextPhrasesReference.GetComponent<TextMeshPro>().color = new Color(1f, 1f, 0f);
        // randomNumber is declared once because all switch sections share one scope, so each case
        // reuses this variable.
        int randomNumber;
        switch (textPhrasesState)
        {
            case (int)textPhrasesStates.LineBreakDuringPlay: //LineBreakDuringPlay
                // The integer overload of Random.Range excludes its upper bound, so this yields 0,
                // 1 or 2. Each of the three branches below has a one-in-three chance, and no value
                // is left without text.
                randomNumber = UnityEngine.Random.Range(0, 3);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "The fish broke the line!";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "That was difficult!";
                }
                else if (randomNumber == 2)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Hmmmm....";
                }
                break;
            // State 0 clears the text. This case is also reached for every request once the
            // tutorial override above applies.
            case 0:
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "";
                break;
            case (int)textPhrasesStates.FishGotAway: //FishGotAway
                // Range(0, 2) yields only 0 or 1, which matches the two messages below.
                randomNumber = UnityEngine.Random.Range(0, 2);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "The fish got away!";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "It got away!!!";
                }
                break;
            case (int)textPhrasesStates.GearAdviceBottomOfAshoreZone: //GearAdviceBottomOfAshoreZone
                // Yields 0 to 2, so one of three hints about needing Boots is shown.
                randomNumber = UnityEngine.Random.Range(0, 3);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "I need Boots to cross here.";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Gotta buy some Boots.";
                }
                else if (randomNumber == 2)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "What's on the other side?";
                }
                break;
            case (int)textPhrasesStates.GearAdviceTopOfAshoreZone: //GearAdviceTopOfAshoreZone
                // Same three-way pick as the previous case, with different wording for this zone.
                randomNumber = UnityEngine.Random.Range(0, 3);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "I need Boots to go here.";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "If only I had better Boots.";
                }
                else if (randomNumber == 2)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "I need to save for Fly Boots.";
                }
                break;
            case (int)textPhrasesStates.CastFailed: //CastFailed  
                // Range(0, 4) yields 0 to 3, which covers all four cast-failed lines.
                randomNumber = UnityEngine.Random.Range(0, 4);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Cast Failed, fly hit something.";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Argg. That wasn't water!";
                }
                else if (randomNumber == 2)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "I need to aim for the water..!";
                }
                else if (randomNumber == 3)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Oops, that wasn't water!";
                }
                break;
            case (int)textPhrasesStates.CastNotDone: //CastNotDone
                // The value is fixed at 1, so the retry line below is never chosen. The
                // swipe-count branch always runs.
                randomNumber = 1;
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Let me try that cast again.";
                }
                else if (randomNumber == 1)
                {
                    // Three or more swipes give a direction hint. With 0, 1 or 2 swipes the
                    // momentum line is shown. facingDirection values 0 to 3 map to up, down, left
                    // and right. Any other value leaves the previous text on screen.
                    if (totalNumberOfSwipesSincePressingDown > 2)
                    {
                        if (facingDirection == 0)
                        {
                            TextPhrasesReference.GetComponent<TextMeshPro>().text = "End the Cast Upwards!";
                        }
                        else if (facingDirection == 1)
                        {
                            TextPhrasesReference.GetComponent<TextMeshPro>().text = "End the Cast Downwards!";
                        }
                        else if (facingDirection == 2)
                        {
                            TextPhrasesReference.GetComponent<TextMeshPro>().text = "End the Cast to the Left!";
                        }
                        else if (facingDirection == 3)
                        {
                            TextPhrasesReference.GetComponent<TextMeshPro>().text = "End the Cast to the Right!";
                        }
                    }
                    else
                    {
                        TextPhrasesReference.GetComponent<TextMeshPro>().text = "I need to build up momentum!";
                    }
                }
                break;
            case (int)textPhrasesStates.NewFishRecordSet: //NewFishRecordSet
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "New Record.";
                break;
            case (int)textPhrasesStates.FlashlightMessage01Level2Cave: //FlashlightMessage01Level2Cave
                // Picks one of three cave lines.
                randomNumber = UnityEngine.Random.Range(0, 3);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Spooky!";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "I need a Flashlight..";
                }
                else if (randomNumber == 2)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Looks like an old mine!";
                }
                break;
            case (int)textPhrasesStates.FlashlightMessage02Level2Cave: //FlashlightMessage02Level2Cave
                // Picks one of three short reactions for the second cave message.
                randomNumber = UnityEngine.Random.Range(0, 3);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "?!";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Hmmm...";
                }
                else if (randomNumber == 2)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Dark..";
                }
                break;
            case (int)textPhrasesStates.PlayerStoked: //PlayerStoked
                // Two possible hatch-on lines, each with equal chance.
                randomNumber = UnityEngine.Random.Range(0, 2);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Bug Hatch is on!";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Get your dry flies out!";
                }
                break;
            case (int)textPhrasesStates.PlayerStokedFalse: //PlayerStoked FALSE
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "No Bug Hatch right now..";
                // numberTimesClick2 goes up once each time the no-hatch message is shown.
                numberTimesClick2 = numberTimesClick2 + 1;
                break;
            case (int)textPhrasesStates.SkyReportSunny: //SkyReportSunny
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "It's Sunny.";
                // The sunny, cloudy and rainy reports all add to the same numberTimesClick1
                // counter.
                numberTimesClick1 = numberTimesClick1 + 1;
                break;
            case (int)textPhrasesStates.SkyReportCloudy: //SkyReportCloudy
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "It's Cloudy.";
                numberTimesClick1 = numberTimesClick1 + 1;
                break;
            case (int)textPhrasesStates.SkyReportRainy: //SkyReportRainy
                // isDownPour selects the heavier wording. Levels 1 and 11 use snow words instead
                // of rain words, so that gives four possible lines.
                if (isDownPour)
                {
                    if (currentLevelNumber == 1 || currentLevelNumber == 11)
                    {
                        TextPhrasesReference.GetComponent<TextMeshPro>().text = "It's a Blizzard.";
                    }
                    else
                    {
                        TextPhrasesReference.GetComponent<TextMeshPro>().text = "It's a Downpour.";
                    }
                }
                else
                {
                    if (currentLevelNumber == 1 || currentLevelNumber == 11)
                    {
                        TextPhrasesReference.GetComponent<TextMeshPro>().text = "It's Snowing.";
                    }
                    else
                    {
                        TextPhrasesReference.GetComponent<TextMeshPro>().text = "It's Rainy.";
                    }
                }
                // The counter goes up once whichever of the four rainy lines was chosen.
                numberTimesClick1 = numberTimesClick1 + 1;
                break;
            case (int)textPhrasesStates.MustBeOnDas: //MustBeOnDaWatuh
                // Two lines, chosen with equal chance, for trying to cast from too far away.
                randomNumber = UnityEngine.Random.Range(0, 2);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "I need to be closer to the water!";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Can't cast from here!";
                }
                break;
            case (int)textPhrasesStates.HiddenGold5FoundTextPhrase: //HiddenGold5FoundTextPhrase
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Found 5 Gold!";
                break;
            case (int)textPhrasesStates.HiddenGold3FoundTextPhrase: //HiddenGold3FoundTextPhrase
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Found 3 Gold!";
                break;
            case (int)textPhrasesStates.HiddenGold2FoundTextPhrase: //HiddenGold2FoundTextPhrase
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Found 2 Gold!";
                break;
            case (int)textPhrasesStates.EasterEgg1: //EasterEgg1
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Looks like mammoth tusks!";
                break;
            case (int)textPhrasesStates.EasterEgg2: //EasterEgg2
                // Range(0, 4) == 0 is a 1-in-4 chance for the first line. The other line gets the
                // remaining 3-in-4.
                if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Ancient remains of the Majestic Mammoth..";
                }
                else
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Probably worth a fortune.";
                }
                break;
            case (int)textPhrasesStates.EasterEgg3: //EasterEgg3
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Ancient petroglyphs?";
                break;
            case (int)textPhrasesStates.EasterEgg4: //EasterEgg4
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "They must have loved fishing!";
                break;
            case (int)textPhrasesStates.EasterEgg6: //EasterEgg6
                // Each else-if draws a fresh number, so the chances chain. The first line gets
                // 1/1001, about 0.1%. The second gets (1000/1001)(1/11), about 9.1%. The third
                // gets about 8.3%. The fourth gets (1000/1001)(10/11)(10/11)(1/4), about 20.6%.
                // The last line gets the remaining 61.9% or so. Every branch ends with its own
                // break, so nothing falls through.
                if (UnityEngine.Random.Range(0, 1001) == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Is anybody down there?...";
                    break;
                }
                else if (UnityEngine.Random.Range(0, 11) == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "It's a loooong way down...";
                    break;
                }
                else if (UnityEngine.Random.Range(0, 11) == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "...";
                    break;
                }
                else if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "No fish here...";
                    break;
                }
                else
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Deep, dark hole of little use...";
                    break;
                }
            case (int)textPhrasesStates.EasterEgg7: //EasterEgg7
                // Once the stalagmite-forest line has shown, this flag makes later requests write
                // no text, but the colour and counter have still been reset. The 1-in-4 line does
                // not set the flag, so it can repeat until the forest line has appeared.
                if (!stalagmitePhraseSpoken)
                {
                    if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                        TextPhrasesReference.GetComponent<TextMeshPro>().text = "Don't want to fall on these...";
                        break;
                    }
                    else
                    {
                        TextPhrasesReference.GetComponent<TextMeshPro>().text = "Wow! A stalagmite forest!";
                        stalagmitePhraseSpoken = true;
                        break;
                    }
                }
                break;
            case (int)textPhrasesStates.LineBreakWhileAtRest: //LineBreakWhileAtRest
                // Picks one of three lines for a line that snags while the player is at rest.
                randomNumber = UnityEngine.Random.Range(0, 3);
                if (randomNumber == 0)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Whoops! Snagged my line!";
                }
                else if (randomNumber == 1)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Oh snap the line snapped!";
                }
                else if (randomNumber == 2)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Line snagged and snapped!";
                }
                break;
            case (int)textPhrasesStates.PlongFoundTreeCodeAndCreateNewSaveDataLevelTree: //Plonk!
                // This state both shows text and saves global information. The save runs every
                // time this state is requested, unless the tutorial override has already turned
                // the request into 0.
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Tree Code Unlocked.";
                //Write a file upstate data file saying that we have newly unlocked the tree code
                DoSaveGlobalGameInformation("0");
                break;
            case (int)textPhrasesStates.AfterPlongNoCreateNewSaveData: //What.. Are you Nuts?
                // Shown in place of the unlock line. This case saves nothing.
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "What.. Are you Nuts?";
                break;
            case (int)textPhrasesStates.Level20VeteranTreeMessage: //TheMagnificentOutDoors
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "The Magnificent Outdoors.";
                break;
            case (int)textPhrasesStates.SasquatchAttack: //SasquatchAttack
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Sasquatch Attack!";
                break;
            case (int)textPhrasesStates.DeletedAllSaveData: //TreeCodeDoneDeletedSaveData
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Tree Code: Deleted Save Data!";
                break;
            case (int)textPhrasesStates.MapsUnlockBeaverPond: //MapsUnlockBeaverPond
                // Each map-unlock case below sets a fixed line and has no other side effect.
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Beaver Pond Map is now Available.";
                break;
            case (int)textPhrasesStates.MapsUnlockAlpineLake: //MapsUnlockAlpineLake
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Alpine Lake Map is now Available.";
                break;
            case (int)textPhrasesStates.MapsUnlockRedRockCanyon: //MapsUnlockRedRockCanyon
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Redrock Canyon Map is now Available.";
                break;
            case (int)textPhrasesStates.MapsUnlockFallsCreek: //MapsUnlockFallsCreek
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Falls Creek Map is now Available.";
                break;
            case (int)textPhrasesStates.MapsUnlockPineForest: //MapsUnlockPineForest
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Pine Forest Map is now Available.";
                break;
            case (int)textPhrasesStates.MapsUnlockForestPond: //MapsUnlockForestPond
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Forest Pond Map is now Available.";
                break;
            case (int)textPhrasesStates.MapsUnlockCanyonCreek: //MapsUnlockCanyonCreek
                TextPhrasesReference.GetComponent<TextMeshPro>().text = "Canyon Creek Map is now Available.";
                break;
            case (int)textPhrasesStates.NoCoatsTimeOut: //TooColdDontDareToFish
                // The four cold-weather cases each choose a harsher line during a downpour, then
                // override the -10 counter start.
                if (isDownPour)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "I can't stay long without a Winter Coat!";
                }
                else
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Too cold to fish very long without a coat.";
                }
                // This is the largest negative start among all the cases.
                counterTextPhrases = -120;
                break;
            case (int)textPhrasesStates.NoCoatsBrrrrr: //BrrrTooCold
                if (isDownPour)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Brrr! I need to Bundle Up!";
                }
                else
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Brrr! Too Cold! I need a coat!";
                }
                // Uses the same -90 start as the wrong-coat case below.
                counterTextPhrases = -90;
                break;
            case (int)textPhrasesStates.NoCoatsVestWrongCoat: //VestWrongCoat
                if (isDownPour)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "Way too cold to be dressed like this!";
                }
                else
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "It's too cold to be dressed like this.";
                }
                counterTextPhrases = -90;
                break;
            case (int)textPhrasesStates.WarmingUpNCoat: //Warming Up Text Phrase
                if (isDownPour)
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "I'm feeling frosty..";
                }
                else
                {
                    TextPhrasesReference.GetComponent<TextMeshPro>().text = "I'm feeling chilly..";
                }
                // The warming-up message uses the smallest override, -30, which is still below the
                // default -10.
                counterTextPhrases = -30;
                break;
        }
    }

    /// <summary>
    /// The loading argument defaults to false, so ordinary calls restart the hatch clock. Callers
    /// restoring a saved state pass true to keep the current clock value.
    /// </summary>
    public void SetMayflyState(bool setStateTo, bool loading = false)
    {
        if(setStateTo)
        {
            mayflyIsActive = true;
            // Index 1 is the active icon and index 0 the inactive one, so mayflySpriteIcons must
            // hold at least two sprites.
            mayFlyIconReference.GetComponent<Image>().sprite = mayflySpriteIcons[1];
            // The integer Range excludes the upper bound, so an active hatch lasts 4 or 5.
            lengthOfMayFlyInMinutes = UnityEngine.Random.Range(4, 6);
        }
        else
        {
            mayflyIsActive = false;
            mayFlyIconReference.GetComponent<Image>().sprite = mayflySpriteIcons[0];
            // An inactive period gets a value from 15 to 20 inclusive, which is far longer than
            // the active period.
            lengthOfMayFlyInMinutes = UnityEngine.Random.Range(15, 21);
        }

        // When loading is true, clockCounterSinceMayflyActivated keeps whatever value it already
        // holds. Otherwise it restarts at 0 so the new duration is counted from now.
        if (!loading)
        {
            clockCounterSinceMayflyActivated = 0;
        }
    }
}
