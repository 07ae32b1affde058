/*
 * Sets the player's isWalkingOnWater flag while a 2D collider is inside this trigger; any collider
 * counts, and any exit clears it.
 */
using UnityEngine;

public class WalkingOnWater : MonoBehaviour
{

    public PlayerController playerControllerReference;
    void Awake()
    {
        // Needs an object named Player with a PlayerController at Awake.
        playerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        playerControllerReference.isWalkingOnWater = true;
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        playerControllerReference.isWalkingOnWater = false;
    }
}
