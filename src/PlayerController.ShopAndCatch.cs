/*
 * Drives the shop detail panel, caches the stats of a hooked fish, applies the player's
 * release-or-keep choice, and resets the title-screen birds. HighlightShopItem turns an item
 * number from 1 to 12 into a highlight position, a name, a description and either a cost label
 * with a buy button or an "Owned" label, based on the owned_ flags. SetFishOnHookStoredData copies
 * values from the LiveFish component on FishOnHook into the FishOnHook* fields. ReleaseFish reads
 * the experience value from those fields and KeepFish reads the gold value, so the copy must
 * happen first. Both outcomes then save through DoSaveGlobalGameInformation("0").
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;




public partial class PlayerController : MonoBehaviour
{


    /// <summary>
    /// Every numbered branch follows the same pattern: move the highlight box onto that item's
    /// icon, write its name and description, and then choose between "Owned" with the buy button
    /// hidden or a cost label with the button shown. A number outside 1 to 12 matches no branch, so
    /// the panel keeps showing the previous item's text and button state.
    /// </summary>
    public void HighlightShopItem(int shopItemNumber)
    {
        // This is stored before the branches, so even a number that matches no item is recorded as
        // the current selection.
        ShopItemHighlighted = shopItemNumber;

        if (shopItemNumber == 1)
        {
            ShopHighlightBox_Reference.transform.position = Shop_DryFly_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Dry fly";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Tie on this floating fly when the fish are gorging on surface insects.";
            // An owned item gets the "Owned" label in place of a price, and its buy button is
            // hidden so the panel offers no purchase for it.
            if (owned_DryFly == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            } else
            {
                BuyFromShopButton_Reference.SetActive(true);
                // Prices exist only as literal text inside these strings and are not read from any
                // variable, so a price shown here has to be edited in this string.
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 0";
            }
            
        }

        if (shopItemNumber == 2)
        {
            ShopHighlightBox_Reference.transform.position = Shop_Streamer_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Streamer";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Tempt a trophy fish with this colorful fly, resembling a baitfish, and hang on.";
            if (owned_Streamer == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 4";
            }

        }

        if (shopItemNumber == 3)
        {
            ShopHighlightBox_Reference.transform.position = Shop_WetFly_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Nymph Wet Fly";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "This weighed fly is best suited for sunny days when fish are feeding deep underwater.";
            if (owned_WetFly == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 2";
            }

        }

        if (shopItemNumber == 4)
        {
            ShopHighlightBox_Reference.transform.position = Shop_WadingBoots_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Fly Boots";
            // The wading boots flag set here is also checked by IfOwnBootsDisableTagShallowWater,
            // which removes the shallow-water objects once the boots are owned.
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Cross shallow water while staying dry in these comfortable wading boots. Not for deep water!";
            if (owned_WadingBoots == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 8";
            }

        }

        if (shopItemNumber == 5)
        {
            ShopHighlightBox_Reference.transform.position = Shop_FlyRodLight_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Light Fly Rod";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Easy to pack in and a thrill to fish with, this fly fishing rod doesn't have the backbone to handle large fish.";
            if (owned_FlyRodLight == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                // The light rod shows "Cost 0", the same as the dry fly in branch 1.
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 0";
            }

        }

        if (shopItemNumber == 6)
        {
            ShopHighlightBox_Reference.transform.position = Shop_FlyRodMedium_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Medium Fly Rod";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Upgrade to this fly fishing rod for a better chance at landing those trophy fish.";
            if (owned_FlyRodMedium == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 10";
            }

        }

        if (shopItemNumber == 7)
        {
            ShopHighlightBox_Reference.transform.position = Shop_Flashlight_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Flashlight";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Some places just need exploring, and this flashlight is perfect for the job.";
            if (owned_Flashlight == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 3";
            }

        }

        if (shopItemNumber == 8)
        {
            ShopHighlightBox_Reference.transform.position = Shop_Sunglasses_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Sunglasses";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "These polarized sunglasses are a must-have if you want to spot a legendary catch high in the mountains.";
            if (owned_Sunglasses == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 10";
            }

        }

        if (shopItemNumber == 9)
        {
            ShopHighlightBox_Reference.transform.position = Shop_FishIDGuide_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Fish ID Guide";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "No more mystery fish - easily identify every species in Pine Canyon.";
            if (owned_FishIDGuide == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 5";
            }
        }

        if (shopItemNumber == 10)
        {
            ShopHighlightBox_Reference.transform.position = Shop_FishingGuide_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Pine Canyon Fishing Guide";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Wondering what fish live where? Wonder no more with this weathered and worn fishing map.";
            if (owned_FishingGuide == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 5";
            }
        }

        if (shopItemNumber == 11)
        {
            ShopHighlightBox_Reference.transform.position = Shop_WinterCoat_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Winter Coat";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Outlast the cold with this warm, weather-resistant coat.";
            if (owned_WinterCoat == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 5";
            }
        }

        if (shopItemNumber == 12)
        {
            ShopHighlightBox_Reference.transform.position = Shop_BoneBracelet_Reference.transform.position;
            DetailNameDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "Fish Bone Bracelet";
            DetailDescriptionText_Reference.GetComponent<TextMeshProUGUI>().text = "There’s just something about wearing this bracelet that makes catching a River Legend seem so much more likely. ";
            if (owned_BoneBracelet == true)
            {
                BuyFromShopButton_Reference.SetActive(false);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Owned";
            }
            else
            {
                BuyFromShopButton_Reference.SetActive(true);
                referenceToCostTextInShop.GetComponent<TextMeshProUGUI>().text = "Cost 10";
            }
        }


    }



    /// <summary>
    /// Takes a snapshot of the hooked fish's type, size, weight, experience value and gold value at
    /// the moment of the call. It must run after FishOnHook is set and before ReleaseFish or
    /// KeepFish, or those methods use values left over from an earlier fish. Each line calls
    /// GetComponent again, and every one of them fails if FishOnHook has no LiveFish component.
    /// </summary>
    public void SetFishOnHookStoredData()
    {
        FishOnHookType = FishOnHook.GetComponent<LiveFish>().fishType;
        // GameObject.ToString gives the object's name followed by " (UnityEngine.GameObject)", so
        // this field holds more than the bare object name.
        FishOnHookName = FishOnHook.ToString();

        FishOnHookSize = FishOnHook.GetComponent<LiveFish>().fishSize;
        FishOnHookSizeLbs = FishOnHook.GetComponent<LiveFish>().sizeLbs;
        FishOnHookSizeOz = FishOnHook.GetComponent<LiveFish>().sizeOz;
        FishOnHookExpValue = FishOnHook.GetComponent<LiveFish>().expValue;
        FishOnHookGoldValue = FishOnHook.GetComponent<LiveFish>().goldValue;
    }


    /// <summary>
    /// Runs only when the boots are owned. It collects the objects tagged "Shallow Water" and
    /// deactivates each one. FindGameObjectsWithTag returns only active objects, so a repeat call
    /// finds nothing it already disabled. Without the boots, nothing changes, including the array.
    /// </summary>
    public void IfOwnBootsDisableTagShallowWater()
    {
        if(owned_WadingBoots == true)
        {
            allWalkableWaterGameObjects = GameObject.FindGameObjectsWithTag("Shallow Water");

            foreach (GameObject walkableWater in allWalkableWaterGameObjects)
            {
                walkableWater.SetActive(false);
            }

        }
    }



    /// <summary>
    /// Releasing the fish earns experience and no gold. The method adds the cached experience
    /// value, plays a sound, saves, and then checks six thresholds (3, 6, 10, 15, 20, 30), each of
    /// which unlocks a map phrase.
    /// </summary>
    public void ReleaseFish()
    {
        //WIN A FISH
        Cursor.SetCursor(cursorTextureFly, hotSpot, cursorMode);


        //Add EXP and game state update dialogue
        int oldExp = exp;
        // This adds FishOnHookExpValue, which SetFishOnHookStoredData must have filled for the
        // current fish.
        exp = exp + FishOnHookExpValue;
       


        // Each threshold is tested as a crossing from oldExp to newExp, so it fires only on the
        // release that passes it. For example, 8 + 4 = 12 crosses 10, but it does not cross 6
        // again because oldExp is already 8. A jump from 2 to 11 crosses 3, 6 and 10 in a single
        // call, so all three phrases are set one after another.
        int newExp = exp;

        // The sound plays at this player's own position at volume 1.
        referenceAudioScript.PlaySFX("Random Jump", gameObject.transform.position, 1);


        //persist new EXP state until a future decision stomps this
        DoSaveGlobalGameInformation("0");



        //update state of game and player when certain exp amounts are reached
        if (oldExp < 3 && newExp >= 3)
        {
            // When several thresholds are crossed at once, each SetTextPhrasesState call runs in
            // turn, so this phrase can be replaced by a later one in the same call.
            SetTextPhrasesState((int)textPhrasesStates.MapsUnlockPineForest);
        }
        // The thresholds do not map to ascending phrase numbers. The order of these checks, not the
        // numbers, decides which phrase is set last.
        if (oldExp < 6 && newExp >= 6)
        {
            SetTextPhrasesState((int)textPhrasesStates.MapsUnlockBeaverPond);
        }
        if (oldExp < 10 && newExp >= 10)
        {
            SetTextPhrasesState((int)textPhrasesStates.MapsUnlockFallsCreek);
        }
        if (oldExp < 15 && newExp >= 15)
        {
            SetTextPhrasesState((int)textPhrasesStates.MapsUnlockCanyonCreek);
        }
        if (oldExp < 20 && newExp >= 20)
        {
            SetTextPhrasesState((int)textPhrasesStates.MapsUnlockRedRockCanyon);
        }
        if (oldExp < 30 && newExp >= 30)
        {
            // 30 is the highest threshold, so experience gained beyond 30 unlocks nothing further
            // here.
            SetTextPhrasesState((int)textPhrasesStates.MapsUnlockAlpineLake);
        }

    }






    /// <summary>
    /// Keeping the fish earns gold and no experience. The cached gold value is added to both the
    /// lifetime total and the current gold, then a sound plays and the game is saved.
    /// </summary>
    public void KeepFish()
    {
        //WIN A FISH

        Cursor.SetCursor(cursorTextureFly, hotSpot, cursorMode);

        //Add Gold
        totalGoldEverEarned = totalGoldEverEarned + FishOnHookGoldValue;
        // Both counters take the same amount here, so the lifetime total and the current gold rise
        // together for each kept fish.
        gold = gold + FishOnHookGoldValue;


        // This sound differs from ReleaseFish's "Random Jump", so the two outcomes sound
        // different.
        referenceAudioScript.PlaySFX("Find Gold", gameObject.transform.position, 1);


        //persist new Gold state until a future decision stomps this
        DoSaveGlobalGameInformation("0");
    }


    /// <summary>
    /// Puts the three title birds back at jittered start positions and restarts their animation at
    /// state 1. The integer Random.Range excludes its maximum, so each counter falls in 0 to 4 and
    /// each jitter falls in -5 to 4. A type of 1 shifts every bird 1500 units further left; any
    /// other value, including the default 0, applies no shift.
    /// </summary>
    void ResetTitleFlyingBirdsStartingPosition(int type = 00)
    {
        float titleRiverOffset = 0.0f;
        if(type == 1)
        {
            titleRiverOffset = -1500;
        }

        titleBird1AnimationState = 1;
        titleBird1AnimationCounter = Random.Range(00, 05);
        // The first bird starts near x = -600, so its x is -605 to -596 normally and -2105 to
        // -2096 with type 1. The y stays at -175 to -166 in both cases.
        titleBird1Reference.GetComponent<RectTransform>().localPosition = new Vector3( -600 + Random.Range(-5, 5) + titleRiverOffset, -170 + Random.Range(-5, 5), 00);

        titleBird2AnimationState = 1;
        titleBird2AnimationCounter = Random.Range(00, 05);
        // The second and third birds start about 25 units to each side of the first and 20 units
        // apart in height, so the three sit in a staggered group.
        titleBird2Reference.GetComponent<RectTransform>().localPosition = new Vector3(-575 + Random.Range(-5, 5) + titleRiverOffset, -150 + Random.Range(-5, 5), 00);


        titleBird3AnimationState = 1;
        titleBird3AnimationCounter = Random.Range(00, 05);
        titleBird3Reference.GetComponent<RectTransform>().localPosition = new Vector3(-625 + Random.Range(-5, 5) + titleRiverOffset, -130 + Random.Range(-5, 5), 00);



    }

    /// <summary>
    /// Uses the same reset pattern as the birds for the single hawk, with a start further left near
    /// x = -900. Its vertical jitter is wider, from -10 to 9 instead of -5 to 4.
    /// </summary>
    void ResetTitleFlyingHawkStartingPosition(int type = 00)
    {
        float titleRiverOffset = 0.0f;
        if (type == 1)
        {
            titleRiverOffset = -1500;
        }

        titleHawkAnimationState = 1;
        titleHawkAnimationCounter = Random.Range(00, 05);
        // With type 1, the hawk's x range becomes -2405 to -2396.
        titleHawkReference.GetComponent<RectTransform>().localPosition = new Vector3(-900 + Random.Range(-5, 5) + titleRiverOffset, -170 + Random.Range(-10, 10), 00);

    }







    /// <summary>
    /// Plays one shared click effect at the player's position, so every interface click sounds the
    /// same.
    /// </summary>
    public void PlayGUIClickSound()
    {
        referenceAudioScript.PlaySFX("Click Interface", gameObject.transform.position, 1);
    }


}
