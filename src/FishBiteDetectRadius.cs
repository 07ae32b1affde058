/*
 * Decides, on each physics step that a collider overlaps this trigger, whether the parent fish
 * tries to take the bait. Awake caches the parent LiveFish and the PlayerController on the scene
 * object named Player. OnTriggerStay2D then checks the fishing, spook and cooldown gates and
 * builds an integer bite score. The score starts at 4, gets weather, tackle, size, zone, bracelet
 * and mayfly adjustments, is clamped to 1–10 and is rolled against a ten-sided draw. A draw at or
 * under the score moves the fish to MoveToHook, and every roll, hit or miss, resets the fish's
 * chanceToBiteCounter.
 */
using UnityEngine;

public class FishBiteDetectRadius : MonoBehaviour
{
    /// <summary>
    /// Parent fish whose state, type, size and counters are read and written here. Awake finds it
    /// by searching this object and its ancestors, so this trigger has to sit on the fish or on one
    /// of its children.
    /// </summary>
    private LiveFish LiveFishReference;
    /// <summary>
    /// Controller found by scene name. The bite check also reads a controller through
    /// LiveFishReference. That one supplies FishOnHook, baitInSpookMode and mayflyIsActive, while
    /// this one supplies fishing state, level, weather, tackle and the bracelet.
    /// </summary>
    private PlayerController PlayerControllerReference;

    private void Awake()
    {
        LiveFishReference = GetComponentInParent<LiveFish>();
        // Needs an active scene object named exactly Player that carries a PlayerController when
        // Awake runs. If Find returns null, the GetComponent call throws.
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    /// <summary>
    /// Unity calls this on every physics step while another 2D collider stays inside this trigger,
    /// so the gate below can be tested many times a second.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        // All seven conditions must hold: no fish hooked, the player in WaitingToBite4, the
        // overlapping object named exactly Bait In Water, the spook timer past its length, the
        // fish not Spooked, bait not in spook mode, and the bite counter at or above its delay.
        // The name test is an exact, case-sensitive match, so renaming the bait object stops all
        // bites.
        if(LiveFishReference.PlayerControllerReference.FishOnHook == null && PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.WaitingToBite4) && collision.gameObject.name.Equals("Bait In Water") && LiveFishReference.wasSpookedRecently > LiveFishReference.wasSpookedRecentlyLength
            && !LiveFishReference.aiState.Equals(LiveFish.aiStates.Spooked) && LiveFishReference.PlayerControllerReference.baitInSpookMode == false && LiveFishReference.chanceToBiteCounter >= LiveFishReference.chancetoBiteCounterDelay)
        {
            // Groups level numbers into four zone types for the per-species zone tables. Levels 0
            // and 5 are type 0, level 2 is type 1, levels 3, 4 and 6 are type 2, and level 1 is
            // type 3. Any other level number keeps the initial 0.
            int findZoneType = 0;
            if(PlayerControllerReference.currentLevelNumber == 0 || PlayerControllerReference.currentLevelNumber == 5) { findZoneType = 0; }
            else if (PlayerControllerReference.currentLevelNumber == 2) { findZoneType = 1; }
            else if (PlayerControllerReference.currentLevelNumber == 3 || PlayerControllerReference.currentLevelNumber == 4 || PlayerControllerReference.currentLevelNumber == 6) { findZoneType = 2; }
            else if (PlayerControllerReference.currentLevelNumber == 1) { findZoneType = 3; }

            // Base score out of 10. After the clamp and roll below, each point is worth a 10% bite
            // chance.
            int chanceToBite = 4;
            // The bracelet bonus applies to every species, before any species table.
            if (PlayerControllerReference.owned_BoneBracelet)
            {
                chanceToBite += 1;
            }

            // Each species block has the same layout: a weather adjustment, a tackle adjustment
            // nested in that weather, then size, then zone. The blocks are separate ifs, but
            // fishType holds one value, so at most one matches. A type with no block gets only the
            // shared bonuses. Weather or tackle values outside 0–2, and sizes other than Small,
            // Medium and Large, add nothing.
            if (LiveFishReference.fishType.Equals(LiveFish.fishTypes.RainbowTrout))
            {
                // Worked example: Rainbow Trout, sunny, tackle 0, Small, level 0, no bracelet and
                // no mayfly gives 4 + 1 + 1 + 2 + 1 = 9, a 90% chance.
                if(PlayerControllerReference.weatherState == 1) // sunny
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 0) // Cloudy
                {
                    chanceToBite += -1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 2) // Rain
                {
                    // Rain is the heaviest weather penalty in the Rainbow table, and no tackle
                    // choice offsets it.
                    chanceToBite += -2;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }

                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Small)) { chanceToBite += 2; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Medium)) { chanceToBite += 0; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += -1; }

                if (findZoneType == 0) { chanceToBite += 1; }
                else if (findZoneType == 1) { chanceToBite += 0; }
                else if (findZoneType == 2) { chanceToBite += -1; }
                else if (findZoneType == 3) { chanceToBite += 1; }
            }
            // Cutthroat differs from Rainbow in three places: in sun the tackle bonus goes to
            // tackle 2 instead of 0, rain costs 1 instead of 2, and Small adds 1 instead of 2.
            if (LiveFishReference.fishType.Equals(LiveFish.fishTypes.CutthroatTrout))
            {
                if (PlayerControllerReference.weatherState == 1) // sunny
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 1; }
                }
                else if (PlayerControllerReference.weatherState == 0) // Cloudy
                {
                    chanceToBite += -1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 2) // Rain
                {
                    chanceToBite += -1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }

                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Small)) { chanceToBite += 1; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Medium)) { chanceToBite += 0; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += -1; }

                if (findZoneType == 0) { chanceToBite += 1; }
                else if (findZoneType == 1) { chanceToBite += 0; }
                else if (findZoneType == 2) { chanceToBite += -1; }
                else if (findZoneType == 3) { chanceToBite += 1; }
            }
            // Brown Trout matches Cutthroat in weather, tackle and size; only the zone table
            // differs.
            if (LiveFishReference.fishType.Equals(LiveFish.fishTypes.BrownTrout))
            {
                if (PlayerControllerReference.weatherState == 1) // sunny
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 1; }
                }
                else if (PlayerControllerReference.weatherState == 0) // Cloudy
                {
                    chanceToBite += -1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 2) // Rain
                {
                    chanceToBite += -1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }

                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Small)) { chanceToBite += 1; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Medium)) { chanceToBite += 0; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += -1; }

                // Here zone type 1 scores highest, unlike the Rainbow, Cutthroat and Golden
                // tables, which favour types 0 and 3.
                if (findZoneType == 0) { chanceToBite += 0; }
                else if (findZoneType == 1) { chanceToBite += 1; }
                else if (findZoneType == 2) { chanceToBite += -1; }
                else if (findZoneType == 3) { chanceToBite += 0; }
            }
            if (LiveFishReference.fishType.Equals(LiveFish.fishTypes.BrookTrout))
            {
                if (PlayerControllerReference.weatherState == 1) // sunny
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 0) // Cloudy
                {
                    // Brook Trout, Golden Trout and Grayling are the species whose cloudy weather
                    // adds to the score instead of subtracting.
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 2) // Rain
                {
                    chanceToBite += 0;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }

                // Small and Medium score alike here while Large loses 2, so a large Brook Trout
                // starts well behind before the minnow bonus.
                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Small)) { chanceToBite += 1; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Medium)) { chanceToBite += 1; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += -2; }

                if (findZoneType == 0) { chanceToBite += 0; }
                else if (findZoneType == 1) { chanceToBite += 0; }
                else if (findZoneType == 2) { chanceToBite += 1; }
                else if (findZoneType == 3) { chanceToBite += 1; }
            }
            if (LiveFishReference.fishType.Equals(LiveFish.fishTypes.GoldenTrout))
            {
                if (PlayerControllerReference.weatherState == 1) // sunny
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 0) // Cloudy
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 2) // Rain
                {
                    // Worked example: Golden Trout in rain with tackle 0, Large, on level 3 (zone
                    // type 2) scores 4 − 2 + 0 − 1 − 1 = 0, which the clamp raises to 1.
                    chanceToBite += -2;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }

                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Small)) { chanceToBite += 1; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Medium)) { chanceToBite += 0; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += -1; }

                if (findZoneType == 0) { chanceToBite += 1; }
                else if (findZoneType == 1) { chanceToBite += 0; }
                else if (findZoneType == 2) { chanceToBite += -1; }
                else if (findZoneType == 3) { chanceToBite += 1; }
            }
            if (LiveFishReference.fishType.Equals(LiveFish.fishTypes.Grayling))
            {
                if (PlayerControllerReference.weatherState == 1) // sunny
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 0) // Cloudy
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 2) // Rain
                {
                    chanceToBite += 0;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }

                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Small)) { chanceToBite += 1; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Medium)) { chanceToBite += 0; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += -2; }

                // Zone type 3 gives Grayling +2, the largest zone bonus of any species.
                if (findZoneType == 0) { chanceToBite += 0; }
                else if (findZoneType == 1) { chanceToBite += 0; }
                else if (findZoneType == 2) { chanceToBite += 1; }
                else if (findZoneType == 3) { chanceToBite += 2; }
            }
            if (LiveFishReference.fishType.Equals(LiveFish.fishTypes.WhiteSucker))
            {
                if (PlayerControllerReference.weatherState == 1) // sunny
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 0) // Cloudy
                {
                    chanceToBite += -1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 2) // Rain
                {
                    // Rain favours White Sucker. For example, rain, tackle 1, Small on level 2
                    // (zone type 1) gives 4 + 2 + 1 + 1 + 1 = 9.
                    chanceToBite += 2;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 1; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }

                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Small)) { chanceToBite += 1; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Medium)) { chanceToBite += 0; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += -1; }

                if (findZoneType == 0) { chanceToBite += 0; }
                else if (findZoneType == 1) { chanceToBite += 1; }
                else if (findZoneType == 2) { chanceToBite += 1; }
                else if (findZoneType == 3) { chanceToBite += 0; }
            }
            if (LiveFishReference.fishType.Equals(LiveFish.fishTypes.Whitefish))
            {
                if (PlayerControllerReference.weatherState == 1) // sunny
                {
                    chanceToBite += 1;
                    // Whitefish gets +2 for tackle 1 in every weather, so its tackle preference
                    // does not depend on weather.
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 2; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 0) // Cloudy
                {
                    chanceToBite += 0;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 2; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }
                else if (PlayerControllerReference.weatherState == 2) // Rain
                {
                    chanceToBite += 0;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 2; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 0; }
                }

                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Small)) { chanceToBite += 1; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Medium)) { chanceToBite += 0; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += -1; }

                if (findZoneType == 0) { chanceToBite += 1; }
                else if (findZoneType == 1) { chanceToBite += 0; }
                else if (findZoneType == 2) { chanceToBite += 1; }
                else if (findZoneType == 3) { chanceToBite += 0; }
            }
            // Lake Trout gets its tackle bonus from tackle 2 in every weather. Its size adjustment
            // is only for Large, and its zone table is all zero, so level has no effect on it.
            if (LiveFishReference.fishType.Equals(LiveFish.fishTypes.LakeTrout))
            {
                if (PlayerControllerReference.weatherState == 1) // sunny
                {
                    chanceToBite += 0;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 1; }
                }
                else if (PlayerControllerReference.weatherState == 0) // Cloudy
                {
                    chanceToBite += -1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 1; }
                }
                else if (PlayerControllerReference.weatherState == 2) // Rain
                {
                    chanceToBite += 1;
                    if (PlayerControllerReference.tackleSelected == 0) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 1) { chanceToBite += 0; }
                    else if (PlayerControllerReference.tackleSelected == 2) { chanceToBite += 1; }
                }

                // Worked example: a Large Lake Trout in rain with tackle 2 gets 4 + 1 + 1 − 2,
                // then +1 from the shared tackle-2 size rule below, giving 5, a 50% chance.
                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += -2; }

                if (findZoneType == 0) { chanceToBite += 0; }
                else if (findZoneType == 1) { chanceToBite += 0; }
                else if (findZoneType == 2) { chanceToBite += 0; }
                else if (findZoneType == 3) { chanceToBite += 0; }
            }

            // More Bait Based Balances
            if (PlayerControllerReference.tackleSelected == 2) // minnow
            {
                // Applies to every species after its own table. Tackle 2 therefore counts twice
                // for species whose table already rewards it, and it shifts preference from small
                // toward large fish.
                if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Small)) { chanceToBite += -1; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Medium)) { chanceToBite += 0; }
                else if (LiveFishReference.fishSize.Equals(LiveFish.fishSizes.Large)) { chanceToBite += 1; }
            }

            // mayflyIsActive is read through the fish's controller reference, and the bonus counts
            // only with tackle 0.
            if (LiveFishReference.PlayerControllerReference.mayflyIsActive && PlayerControllerReference.tackleSelected == 0) { chanceToBite += 1; }

            // Keeps the score inside the draw's 1–10 range. Anything above 10 would add nothing,
            // and the floor of 1 leaves at least a 10% chance however many penalties stack.
            if (chanceToBite > 10) { chanceToBite = 10; }
            if(chanceToBite < 1) { chanceToBite = 1; }

            // Random.Range with ints excludes the upper bound, so this draws 1 to 10 uniformly.
            // The bite chance is exactly chanceToBite out of 10, and a score of 10 always bites.
            if (Random.Range(1, 11) <= chanceToBite)
            {
                // On success the only action here is this state request; what the bite does next
                // is left to LiveFish's MoveToHook state.
                LiveFishReference.ChangeAIState(LiveFish.aiStates.MoveToHook);
            }

            // The counter resets after every roll, hit or miss. The gate's counter test then fails
            // until chanceToBiteCounter reaches chancetoBiteCounterDelay again, which stops a fish
            // re-rolling on every physics step of overlap.
            LiveFishReference.chanceToBiteCounter = 0;
        }
    }
}
