/*
 * Shows an information text phrase when something enters the trigger. The int type serves both as
 * the phrase state and as the rule for when the phrase appears.
 */
using UnityEngine;

public class InfoPopup : MonoBehaviour
{
    private PlayerController playerControllerReference;
    public int type = 20;

    private void Start()
    {
        playerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // 300 and up always show; 200–299 show only without the flashlight; below 200, including
        // the default 20, only without wading boots.
        if (type >= 300)
        {
            playerControllerReference.SetTextPhrasesState(type);
        }
        else
        {
            if (type >= 200)
            {
                if (playerControllerReference.owned_Flashlight == false)
                {
                    playerControllerReference.SetTextPhrasesState(type);
                }
            }
            else
            {
                if (playerControllerReference.owned_WadingBoots == false)
                {
                    playerControllerReference.SetTextPhrasesState(type);
                }
            }
        }
    }
}
