using UnityEngine;

/// <summary>
/// Spooks nearby creatures while the player moves. The parent's name decides which AI component is
/// touched, so a creature's name must contain its type.
/// </summary>
public class PlayerSpookFish : MonoBehaviour
{
    private PlayerController PlayerControllerReference; //Reference to the PlayerController.cs script.



    // Use this for initialization
    void Start()
    {
        PlayerControllerReference = GetComponentInParent<PlayerController>();
    }

    private void OnTriggerStay2D(Collider2D collision) //Unity's built-in function for when another collider hits the collider.
    {
        // Runs each physics step during overlap; only a collider named exactly "Fish Spooked
        // Radius" counts, and only in the Playing state while moving.
        if (PlayerControllerReference.guiState.Equals(PlayerController.guiStates.Playing) && PlayerControllerReference.moving && collision.gameObject.name.Equals("Fish Spooked Radius")) //If the player is in-game and the radius is spooking the fish...
        {
            // The radius is a child object; the AI components live on its parent.
            GameObject parent = collision.gameObject.transform.parent.gameObject; //Get the parent of the collider.
            // Checks run in this order by substring; a parent matching none of the names is
            // treated as a fish and must carry LiveFish.
            if (parent.name.Contains("Beaver")) //If the fish is a beaver, then...
            {
                // aiState 3 and above counts as spooked, so a spooked creature is not reset on
                // every step and its counter keeps running.
                if (!(parent.GetComponent<NPCAI>().aiState >= 3)) //If the beaver is not spooked, then...
                {
                    parent.GetComponent<NPCAI>().aiState = 3; //Change the fish's AI state to a "spooked" state.
                    parent.GetComponent<NPCAI>().aiStateCounter = 0; //Reset the counter.
                }
            }
            else if (parent.name.Contains("Squirrel")) //If the fish is a squirrel, then...
            {
                if (!parent.GetComponent<LandNPCAI>().spooked) //If the squirrel is not spooked, then...
                {
                    // Argument order is the reverse of the fish branch, and each branch uses its
                    // own angle formula, so change both together.
                    Vector2 HeadingVector = PlayerControllerReference.V2DistanceBetweenTwoVector2s(parent.transform.position, transform.parent.transform.position); //Get a heading vector.

                    HeadingVector.Normalize(); //Make the hearing vector the unit vector.

                    //To calculate the moving angle, atan2 > Mathf.Atan2.
                    float angle = Mathf.Atan2(HeadingVector.x, -HeadingVector.y);
                    angle *= Mathf.Rad2Deg; //Per frame we have the moving angle in radians. We need it in degrees because the boats (the receiver of the moving angle) use degrees, so we multiply in this way to get the degrees from radians.

                    parent.GetComponent<LandNPCAI>().movingDirectionAngle = angle; //Get the angle as the moving direction angle of the ent, so it moves away from the player.
                    parent.GetComponent<LandNPCAI>().spooked = true;
                    parent.GetComponent<LandNPCAI>().spookedCounter = 0; //Reset the spawn counter.
                    // The field and the animator parameter are both zeroed here so logic and
                    // animation agree at once.
                    parent.GetComponent<LandNPCAI>().movingType = 0; //Remove the moving type so the squirrel doesn't move to the right, instead of spooked.
                    parent.GetComponent<LandNPCAI>().aiStateCounter = 0; //Reset the AI counter so the cat cannot spook the squirrel when the squirrel is running away.
                    parent.GetComponent<LandNPCAI>().anim.SetInteger("movingType", 0); //Instantly update the animator's movingType bool, so it'll stop animations when it's spooked.
                }
            }
            else if (parent.name.Contains("Bigfoot")) //If the fish is a bigfoot, then...
            {
                if (!parent.GetComponent<LandNPCAI>().spooked) //If the bigfoot is not spooked, then...
                {
                    Vector2 HeadingVector = PlayerControllerReference.V2DistanceBetweenTwoVector2s(parent.transform.position, transform.parent.transform.position); //Get a heading vector.

                    HeadingVector.Normalize(); //Make the hearing vector the unit vector.

                    //To calculate the moving angle, atan2 > Mathf.Atan2.
                    float angle = Mathf.Atan2(HeadingVector.x, -HeadingVector.y);
                    angle *= Mathf.Rad2Deg; //Per frame we have the moving angle in radians. We need it in degrees because the boats (the receiver of the moving angle) use degrees, so we multiply in this way to get the degrees from radians.

                    parent.GetComponent<LandNPCAI>().movingDirectionAngle = angle; //Get the angle as the moving direction angle of the ent, so it moves away from the player.
                    parent.GetComponent<LandNPCAI>().spooked = true;
                    parent.GetComponent<LandNPCAI>().spookedCounter = 0; //Reset the spawn counter.
                    parent.GetComponent<LandNPCAI>().movingType = 0; //Remove the moving type so the bigfoot doesn't move to the right, instead of spooked.
                    parent.GetComponent<LandNPCAI>().aiStateCounter = 0; //Reset the AI counter so the cat cannot spook the bigfoot when the bigfoot is running away.
                    parent.GetComponent<LandNPCAI>().anim.SetInteger("movingType", 0); //Instantly update the animator's movingType bool, so it'll stop animations when it's spooked.

                    parent.GetComponent<LandNPCAI>().bigFootHasBeenSpooked = true; //The player spooked the bigfoot.
                    // The camera sound plays only while the achievement is still 0; the flag is
                    // set and the global save runs on every new bigfoot spook.
                    if (PlayerControllerReference.achievements_SpottedBigfoot.Equals(0)) //If the bigfoot hasn't been "spotted" yet, then...
                    {
                        PlayerControllerReference.referenceAudioScript.PlaySFX("Camera", transform.position, 1.0f); //Play a camera SFX.
                    }
                    PlayerControllerReference.achievements_SpottedBigfoot = 1; //Say that the player spotted the bigfoot.
                    PlayerControllerReference.DoSaveGlobalGameInformation("0"); //Save the global game information as world data (shared across all save files).
                }
            }
            else if (parent.name.Contains("BirdFlock")) //If the fish is a bird flock, then...
            {
                if (!parent.GetComponent<LandNPCAI>().spooked) //If the bird flock is not spooked, then...
                {
                    Vector2 HeadingVector = PlayerControllerReference.V2DistanceBetweenTwoVector2s(parent.transform.position, transform.parent.transform.position); //Get a heading vector.

                    HeadingVector.Normalize(); //Make the hearing vector the unit vector.

                    //To calculate the moving angle, atan2 > Mathf.Atan2.
                    float angle = Mathf.Atan2(HeadingVector.x, -HeadingVector.y);
                    angle *= Mathf.Rad2Deg; //Per frame we have the moving angle in radians. We need it in degrees because the boats (the receiver of the moving angle) use degrees, so we multiply in this way to get the degrees from radians.

                    // The flock is steered by its own rotation. +270 equals -90, e.g. angle 90
                    // gives 360, the same as 0.
                    parent.transform.rotation = Quaternion.Euler(0, 0, angle + 270); //Get the angle as the moving direction angle of the flock, so it moves away from the player.
                    parent.GetComponent<LandNPCAI>().spooked = true;
                    parent.GetComponent<LandNPCAI>().spookedCounter = 0; //Reset the spawn counter.
                    parent.GetComponent<LandNPCAI>().movingType = 0; //Remove the moving type so the flock doesn't move to the right, instead of spooked.
                    parent.GetComponent<LandNPCAI>().aiStateCounter = 0; //Reset the AI counter so the cat cannot spook the bird flocks when the flock is running away.
                    parent.GetComponent<LandNPCAI>().anim.SetInteger("movingType", 0); //Instantly update the animator's movingType bool, so it'll stop animations when it's spooked.
                }
            }
            else if (parent.name.Contains("Elk")) //If the fish is an elk, then...
            {
                if (!parent.GetComponent<LandNPCAI>().spooked) //If the elk is not spooked, then...
                {
                    Vector2 HeadingVector = PlayerControllerReference.V2DistanceBetweenTwoVector2s(parent.transform.position, transform.parent.transform.position); //Get a heading vector.

                    HeadingVector.Normalize(); //Make the hearing vector the unit vector.

                    //To calculate the moving angle, atan2 > Mathf.Atan2.
                    float angle = Mathf.Atan2(HeadingVector.x, -HeadingVector.y);
                    angle *= Mathf.Rad2Deg; //Per frame we have the moving angle in radians. We need it in degrees because the boats (the receiver of the moving angle) use degrees, so we multiply in this way to get the degrees from radians.

                    parent.GetComponent<LandNPCAI>().movingDirectionAngle = angle; //Get the angle as the moving direction angle of the ent, so it moves away from the player.
                    parent.GetComponent<LandNPCAI>().spooked = true;
                    parent.GetComponent<LandNPCAI>().spookedCounter = 0; //Reset the spawn counter.
                    parent.GetComponent<LandNPCAI>().movingType = 0; //Remove the moving type so the elk doesn't move to the right, instead of spooked.
                    parent.GetComponent<LandNPCAI>().aiStateCounter = 0; //Reset the AI counter so the cat cannot spook the elk when the elk is running away.
                    parent.GetComponent<LandNPCAI>().anim.SetInteger("movingType", 0); //Instantly update the animator's movingType bool, so it'll stop animations when it's spooked.
                }
            }
            else if (parent.name.Contains("Mallard Duck")) //If the fish is a mallard duck, then...
            {
                if (!(parent.GetComponent<NPCAI>().aiState >= 3)) //If the duck is not spooked, then...
                {
                    parent.GetComponent<NPCAI>().aiState = 3; //Change the fish's AI state to a "spooked" state.
                    parent.GetComponent<NPCAI>().aiStateCounter = 0; //Reset the counter.
                }
            }
            else if (!parent.GetComponent<LiveFish>().aiState.Equals(LiveFish.aiStates.Spooked)) //If the fish is not currently spooked, then...
            {
                parent.GetComponent<LiveFish>().ChangeAIState(LiveFish.aiStates.Spooked); //Change the fish's AI state to a "spooked" state.

                Vector2 HeadingVector = PlayerControllerReference.V2DistanceBetweenTwoVector2s(transform.parent.transform.position, parent.transform.position); //Get a heading vector.
                HeadingVector.Normalize(); //Make the hearing vector the unit vector.

                // Subtracts 90 from Vector2ToDegrees, the same offset as the +270 used for flocks.
                parent.transform.eulerAngles = new Vector3(0, 0, PlayerControllerReference.Vector2ToDegrees(HeadingVector) - 90); //Get the fish to swim away from the player by turning the heading vector into an angle.
            }
        }
    }
}
