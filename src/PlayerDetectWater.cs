/*
 * Sets the parent PlayerController's PlayerInRangeOfWater flag while any 2D collider overlaps this
 * trigger, and clears it when one leaves.
 */
using UnityEngine;

public class PlayerDetectWater : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        GetComponentInParent<PlayerController>().PlayerInRangeOfWater = true;
    }

    /// <summary>
    /// Setting the flag again each physics step restores it after one collider exits while another
    /// still overlaps.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        GetComponentInParent<PlayerController>().PlayerInRangeOfWater = true;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        GetComponentInParent<PlayerController>().PlayerInRangeOfWater = false;
    }
}
