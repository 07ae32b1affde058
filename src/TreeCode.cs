/*
 * Passes a mouse click on this collider-bearing object to the player controller's TreeCode method.
 */
using UnityEngine;

public class TreeCode : MonoBehaviour
{
    public PlayerController PlayerControllerReference;

    void Awake()
    {
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    void OnMouseDown()
    {
        PlayerControllerReference.TreeCode();
    }
}
