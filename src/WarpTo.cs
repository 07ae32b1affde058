/*
 * Sends the player to the level named in changeToLevel when any collider enters this trigger, but
 * only once owned_Flashlight is true.
 */
using UnityEngine;

public class WarpTo : MonoBehaviour
{

    public PlayerController PlayerControllerReference;

    public string changeToLevel = "";

    void Awake()
    {
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Without the flashlight, entering does nothing.
        if (PlayerControllerReference.owned_Flashlight) { PlayerControllerReference.SwitchToLevel(changeToLevel); }

    }

}
