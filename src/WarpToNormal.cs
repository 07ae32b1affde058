/*
 * Sends the player to the level named in changeToLevel whenever any collider enters this trigger,
 * with no flashlight check.
 */
using UnityEngine;

public class WarpToNormal : MonoBehaviour
{

    public PlayerController PlayerControllerReference;

    public string changeToLevel = "";

    void Awake()
    {
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
            PlayerControllerReference.SwitchToLevel(changeToLevel); 

    }

}
