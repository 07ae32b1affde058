/*
 * Keeps a zone stocked with fish. Each FixedUpdate sets a per-level cap on this object's children,
 * then samples random points, asks the PlayerController whether each one has water, and
 * instantiates a fish at each wet point until the cap or 1000 attempts is reached. Outside the
 * tutorial the prefab is a rare trophy fish or a small, medium or large fish by fixed odds; during
 * the tutorial only small Brook Trout spawn, in the upper half of the sampled square. On the
 * beaver pond level, a successful spawn can also add a beaver or a duck.
 */
using UnityEngine;

public class FishSpawner : MonoBehaviour
{
    /// <summary>
    /// Public, but Awake overwrites it with the scene lookup, which needs an object named Player.
    /// </summary>
    public PlayerController PlayerControllerReference;
    /// <summary>
    /// Base cap before the per-level multipliers. adjustedMaxFishInZone starts at the same 25 and
    /// keeps its last value for any level number without a branch below.
    /// </summary>
    private int maxFishInZone = 25;
    private int adjustedMaxFishInZone = 25;

    private void Awake()
    {
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    /// <summary>
    /// Counts direct children whose name contains Trophy, matched as a case-sensitive substring.
    /// The spawner only rolls for a trophy while this returns 0.
    /// </summary>
    private int ReturnNumberOfTrophyFishInZone()
    {
        int fishNumber = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.Contains("Trophy"))
            {
                fishNumber += 1;
            }
        }
        return fishNumber;
    }

    private void FixedUpdate()
    {
        // The int cast truncates the scaled cap. For example, level 3 gives 25 × 0.7, about 17.5,
        // which becomes 17; its tutorial case gives 7.5, which becomes 7; and level 5 gives
        // 13.125, which becomes 13. Recomputing it every step lets a level or tutorial change take
        // effect immediately.
        if(PlayerControllerReference.currentLevelNumber == 0) { adjustedMaxFishInZone = (int)(maxFishInZone * 0.8f); }
        else if (PlayerControllerReference.currentLevelNumber == 1) { adjustedMaxFishInZone = (int)(maxFishInZone * 1.0f); }
        else if (PlayerControllerReference.currentLevelNumber == 2) { adjustedMaxFishInZone = (int)(maxFishInZone * 0.8f * 0.9f); }
        else if (PlayerControllerReference.currentLevelNumber == 3) 
        { 
            adjustedMaxFishInZone = (int)(maxFishInZone * 1.0f * 0.7f);
            if (PlayerControllerReference.tutorialState > 0)
            {
                adjustedMaxFishInZone = (int)(maxFishInZone * 1.0f * 0.3f);
            }
        }
        else if (PlayerControllerReference.currentLevelNumber == 4) { adjustedMaxFishInZone = (int)(maxFishInZone * 1.0f); }
        else if (PlayerControllerReference.currentLevelNumber == 5) { adjustedMaxFishInZone = (int)(maxFishInZone * 0.7f * 0.75f); }
        else if (PlayerControllerReference.currentLevelNumber == 6) { adjustedMaxFishInZone = (int)(maxFishInZone * 1.0f * 0.6f); }


        // Loops within one step until full or out of attempts; a zone with little sampled water
        // fills over the following steps. Children include anything parented here, so spawned
        // wildlife parented here also counts toward the cap.
        int spawnAttempts = 0;
        // The post-increment compares before adding, so the body runs at most 1000 times per step.
        // The && short-circuits, so attempts are counted only while the zone is under its cap.
        while (transform.childCount < adjustedMaxFishInZone && spawnAttempts++ < 1000)
        {
            // Float Random.Range includes both ends, so points fall in the 0.1–6.3 square on each
            // axis. The 0.1f argument is passed to the water check unchanged.
            Vector2 randomPosAttempt = new Vector2(Random.Range(0.1f, 6.3f), Random.Range(0.1f, 6.3f));
            bool canSpawnAtPos = PlayerControllerReference.CheckIfPositionV2HasWater(randomPosAttempt, 0.1f);
            // Any nonzero tutorialState throws away the first sample and redraws with y limited to
            // 3.15–6.3, then repeats the water check for the new point.
            if(PlayerControllerReference.tutorialState != 0)
            {
                randomPosAttempt = new Vector2(Random.Range(0.1f, 6.3f), Random.Range(3.15f, 6.3f));
                canSpawnAtPos = PlayerControllerReference.CheckIfPositionV2HasWater(randomPosAttempt, 0.1f);
            }

            if (canSpawnAtPos)
            {
                // Yields 0–99 and matters only if both trophy rolls fail: 0–60 gives Small (61%),
                // 61–85 gives Medium (25%) and 86–99 gives Large (14%).
                int fishSizeRandomizer = Random.Range(0, 100);
                int numberOfTrophyFish = ReturnNumberOfTrophyFishInZone();

                // Each trophy roll draws 0 to N inclusive and needs a 0. Without the bracelet that
                // is 1 in 100 or 1 in 200; with it, 1 in 56 or 1 in 81.
                int trophyGeneration = 99;
                int trophyGeneration2 = 199;
                if (PlayerControllerReference.owned_BoneBracelet)
                {
                    trophyGeneration = 55;
                    trophyGeneration2 = 80;
                }

                if(PlayerControllerReference.tutorialState == 0)
                {
                    // Both trophy rolls need level 1, sunglasses owned and no trophy already in
                    // the zone. The first applies while no Lake Trout weight is recorded and the
                    // second once one is. The random draw comes first in each condition, so it is
                    // consumed even on other levels.
                    if (Random.Range(0, trophyGeneration + 1) == 0 && PlayerControllerReference.currentLevelNumber == 1 && PlayerControllerReference.owned_Sunglasses == true && PlayerControllerReference.LakeTrout_BiggestRecordedFishLb == 0 && numberOfTrophyFish == 0)
                    {
                        Vector3 posOfFish = new Vector3(randomPosAttempt.x, randomPosAttempt.y, 0);
                        GameObject fish = Instantiate(PlayerControllerReference.trophyFishGameObject, posOfFish, Quaternion.identity);
                        // Every branch calls SetFishTypeBasedOnZone before
                        // SetFishStatsBasedOnExisting. SetParent comes last, and it is what raises
                        // childCount toward the cap and ends the loop.
                        fish.GetComponent<LiveFish>().SetFishTypeBasedOnZone();
                        fish.GetComponent<LiveFish>().SetFishStatsBasedOnExisting();
                        fish.transform.SetParent(transform);
                    }
                    else if (Random.Range(0, trophyGeneration2 + 1) == 0 && PlayerControllerReference.currentLevelNumber == 1 && PlayerControllerReference.owned_Sunglasses == true && PlayerControllerReference.LakeTrout_BiggestRecordedFishLb != 0 && numberOfTrophyFish == 0)
                    {
                        Vector3 posOfFish = new Vector3(randomPosAttempt.x, randomPosAttempt.y, 0);
                        GameObject fish = Instantiate(PlayerControllerReference.trophyFishGameObject, posOfFish, Quaternion.identity);
                        fish.GetComponent<LiveFish>().SetFishTypeBasedOnZone();
                        fish.GetComponent<LiveFish>().SetFishStatsBasedOnExisting();
                        fish.transform.SetParent(transform);
                    }
                    else if (fishSizeRandomizer <= 60)
                    {
                        Vector3 posOfFish = new Vector3(randomPosAttempt.x, randomPosAttempt.y, 0);
                        GameObject fish = Instantiate(PlayerControllerReference.smallFishGameObject, posOfFish, Quaternion.identity);
                        fish.GetComponent<LiveFish>().SetFishTypeBasedOnZone();
                        fish.GetComponent<LiveFish>().SetFishStatsBasedOnExisting();
                        fish.transform.SetParent(transform);
                    }
                    else if (fishSizeRandomizer > 60 && fishSizeRandomizer <= 85)
                    {
                        Vector3 posOfFish = new Vector3(randomPosAttempt.x, randomPosAttempt.y, 0);
                        GameObject fish = Instantiate(PlayerControllerReference.mediumFishGameObject, posOfFish, Quaternion.identity);
                        fish.GetComponent<LiveFish>().SetFishTypeBasedOnZone();
                        fish.GetComponent<LiveFish>().SetFishStatsBasedOnExisting();
                        fish.transform.SetParent(transform);
                    }
                    else
                    {
                        Vector3 posOfFish = new Vector3(randomPosAttempt.x, randomPosAttempt.y, 0);
                        GameObject fish = Instantiate(PlayerControllerReference.largeFishGameObject, posOfFish, Quaternion.identity);
                        fish.GetComponent<LiveFish>().SetFishTypeBasedOnZone();
                        fish.GetComponent<LiveFish>().SetFishStatsBasedOnExisting();
                        fish.transform.SetParent(transform);
                    }
                }
                else // Spawn Tutorial Fish
                {
                    Vector3 posOfFish = new Vector3(randomPosAttempt.x, randomPosAttempt.y, 0);
                    GameObject fish = Instantiate(PlayerControllerReference.smallFishGameObject, posOfFish, Quaternion.identity);
                    fish.GetComponent<LiveFish>().SetFishTypeBasedOnZone();
                    // The type and size overrides sit between the two setup calls, so
                    // SetFishStatsBasedOnExisting runs with BrookTrout and Small already set,
                    // whatever the zone picked.
                    fish.GetComponent<LiveFish>().fishType = LiveFish.fishTypes.BrookTrout;
                    fish.GetComponent<LiveFish>().fishSize = LiveFish.fishSizes.Small;
                    fish.GetComponent<LiveFish>().SetFishStatsBasedOnExisting();
                    fish.transform.SetParent(transform);
                }

                // Checked once per successful water sample, after the fish spawns. The beaver and
                // duck rolls are independent draws from 0–499, each needing a 0, so both can
                // appear on the same attempt at the fish's position.
                if (PlayerControllerReference.BeaverPondLevel.activeSelf)
                {
                    if (Random.Range(0, 500) == 0)
                    {
                        // Parents the animal under the first BeaverPondLevel child whose name
                        // contains NPCs In Scene, falling back to this spawner if there is none.
                        GameObject parentCrosser = gameObject;
                        for (int i = 0; i < PlayerControllerReference.BeaverPondLevel.transform.childCount; i++)
                        {
                            if (PlayerControllerReference.BeaverPondLevel.transform.GetChild(i).name.Contains("NPCs In Scene")) { parentCrosser = PlayerControllerReference.BeaverPondLevel.transform.GetChild(i).gameObject; break; }
                        }

                        Vector3 posOfCrosser = new Vector3(randomPosAttempt.x, randomPosAttempt.y, 0);
                        GameObject crosser = Instantiate(PlayerControllerReference.beaverPrefab, posOfCrosser, Quaternion.identity);
                        crosser.transform.SetParent(parentCrosser.transform);
                    }
                    if (Random.Range(0, 500) == 0)
                    {
                        GameObject parentCrosser = gameObject;
                        for (int i = 0; i < PlayerControllerReference.BeaverPondLevel.transform.childCount; i++)
                        {
                            if (PlayerControllerReference.BeaverPondLevel.transform.GetChild(i).name.Contains("NPCs In Scene")) { parentCrosser = PlayerControllerReference.BeaverPondLevel.transform.GetChild(i).gameObject; break; }
                        }

                        Vector3 posOfCrosser = new Vector3(randomPosAttempt.x, randomPosAttempt.y, 0);
                        GameObject crosser = Instantiate(PlayerControllerReference.mallardDuckPrefab, posOfCrosser, Quaternion.identity);
                        crosser.transform.SetParent(parentCrosser.transform);
                    }
                }
            }
        }
    }
}
