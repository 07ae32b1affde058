/*
 * While the player's bait is in spook mode, any collider overlapping this trigger switches the
 * parent fish to Spooked unless it already is.
 */
using UnityEngine;

public class FishDetection : MonoBehaviour
{
    private LiveFish LiveFishReference;

    private void Awake()
    {
        LiveFishReference = GetComponentInParent<LiveFish>();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (LiveFishReference.PlayerControllerReference.baitInSpookMode && !LiveFishReference.aiState.Equals(LiveFish.aiStates.Spooked))
        {
            LiveFishReference.ChangeAIState(LiveFish.aiStates.Spooked);
        }
    }
}
