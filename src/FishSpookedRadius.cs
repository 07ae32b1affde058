/*
 * While the player's bait is in spook mode, an overlapping collider switches the parent fish to
 * Spooked once. The overlapping object is then rotated toward a direction derived from the fish's
 * and the object's positions, offset by −90 degrees and jittered.
 */
using UnityEngine;

public class FishSpookedRadius : MonoBehaviour
{
    private LiveFish LiveFishReference;

    private void Awake()
    {
        LiveFishReference = GetComponentInParent<LiveFish>();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(LiveFishReference.PlayerControllerReference.baitInSpookMode && !LiveFishReference.aiState.Equals(LiveFish.aiStates.Spooked))
        {
            LiveFishReference.ChangeAIState(LiveFish.aiStates.Spooked);

            GameObject hitGameObject = collision.gameObject;
            Vector2 DirectionOfSpook = LiveFishReference.PlayerControllerReference.V2DistanceBetweenTwoVector2s(transform.parent.transform.position, hitGameObject.transform.position);
            DirectionOfSpook.Normalize();

            // Integer Random.Range excludes 15, so the jitter is −15 to 14 degrees.
            hitGameObject.transform.eulerAngles = new Vector3(0, 0, LiveFishReference.PlayerControllerReference.Vector2ToDegrees(DirectionOfSpook) - 90 + UnityEngine.Random.Range(-15, 15));
        }
    }
}
