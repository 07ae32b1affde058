/*
 * Awards a one-time hidden gold find when something enters this object's trigger collider. The
 * inspector string foundType picks one of seven cave pickups. Each branch reads and writes its own
 * "picked up" flag on the player's PlayerController, so the once-only rule lives there rather than
 * on this object, and the pickup state is then saved. A foundType that matches none of the seven
 * strings makes the trigger do nothing.
 */
using System;
using UnityEngine;

public class GoldPickup : MonoBehaviour
{
    /// <summary>
    /// Filled in Start by a scene lookup; every branch of OnTriggerEnter2D reads and writes through
    /// it.
    /// </summary>
    private PlayerController playerControllerReference;
    /// <summary>
    /// Must match one of the seven literals compared in OnTriggerEnter2D exactly, including case
    /// and spacing, because string.Equals compares ordinally and case-sensitively.
    /// </summary>
    public string foundType = "5 Gold";

    private void Start()
    {
        // Needs a GameObject named exactly "Player" that carries a PlayerController; if Find
        // returns null, the GetComponent call throws.
        playerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    /// <summary>
    /// The collision argument is never inspected, so any collider entering the trigger counts as
    /// finding the gold.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (foundType.Equals("5 Gold"))
        {
            // This flag check keeps the reward once-only: a first entry with gold at 10 leaves
            // gold at 15 and the flag true, and any later entry finds the flag set and changes
            // nothing.
            if (!playerControllerReference.pickedUp5GoldInRockyCanyonCave)
            {
                playerControllerReference.SetTextPhrasesState((int)PlayerController.textPhrasesStates.HiddenGold5FoundTextPhrase);
                playerControllerReference.gold += 5;
                playerControllerReference.pickedUp5GoldInRockyCanyonCave = true;
                // Hides the pickup through the player's stored reference, not through this
                // component's own gameObject.
                playerControllerReference.referenceTo5GoldInRockyCanyonCave.SetActive(false);
                playerControllerReference.referenceAudioScript.PlaySFX("Find Gold", playerControllerReference.transform.position, 1);
                // Runs last, after gold and the flag are updated, so the saved information
                // includes this pickup.
                playerControllerReference.DoSaveGlobalGameInformation("0");
            }
        }
        else if (foundType.Equals("3 Gold Redrock"))
        {
            if (!playerControllerReference.pickedUp3GoldInRedrockCanyonCave)
            {
                playerControllerReference.SetTextPhrasesState((int)PlayerController.textPhrasesStates.HiddenGold3FoundTextPhrase);
                playerControllerReference.gold += 3;
                playerControllerReference.pickedUp3GoldInRedrockCanyonCave = true;
                playerControllerReference.referenceTo3GoldInRedrockCanyonCave.SetActive(false);
                playerControllerReference.referenceAudioScript.PlaySFX("Find Gold", playerControllerReference.transform.position, 1);
                playerControllerReference.DoSaveGlobalGameInformation("0");
            }
        }
        else if (foundType.Equals("2 Gold Alpine"))
        {
            // This branch and the four Alpine branches after it share the two-gold message and
            // amount. Each uses its own flag and object reference, so each of the five is
            // collected independently.
            if (!playerControllerReference.pickedUp2GoldInAlpineLakeCave)
            {
                playerControllerReference.SetTextPhrasesState((int)PlayerController.textPhrasesStates.HiddenGold2FoundTextPhrase);
                playerControllerReference.gold += 2;
                playerControllerReference.pickedUp2GoldInAlpineLakeCave = true;
                playerControllerReference.referenceTo2GoldInAlpineLakeCave.SetActive(false);
                playerControllerReference.referenceAudioScript.PlaySFX("Find Gold", playerControllerReference.transform.position, 1);
                playerControllerReference.DoSaveGlobalGameInformation("0");
            }
        }
        else if (foundType.Equals("2 Gold Alpine2"))
        {
            if (!playerControllerReference.pickedUp2GoldInAlpineLakeCave2)
            {
                playerControllerReference.SetTextPhrasesState((int)PlayerController.textPhrasesStates.HiddenGold2FoundTextPhrase);
                playerControllerReference.gold += 2;
                playerControllerReference.pickedUp2GoldInAlpineLakeCave2 = true;
                playerControllerReference.referenceTo2GoldInAlpineLakeCave2.SetActive(false);
                playerControllerReference.referenceAudioScript.PlaySFX("Find Gold", playerControllerReference.transform.position, 1);
                playerControllerReference.DoSaveGlobalGameInformation("0");
            }
        }
        else if (foundType.Equals("2 Gold Alpine3"))
        {
            if (!playerControllerReference.pickedUp2GoldInAlpineLakeCave3)
            {
                playerControllerReference.SetTextPhrasesState((int)PlayerController.textPhrasesStates.HiddenGold2FoundTextPhrase);
                playerControllerReference.gold += 2;
                playerControllerReference.pickedUp2GoldInAlpineLakeCave3 = true;
                playerControllerReference.referenceTo2GoldInAlpineLakeCave3.SetActive(false);
                playerControllerReference.referenceAudioScript.PlaySFX("Find Gold", playerControllerReference.transform.position, 1);
                playerControllerReference.DoSaveGlobalGameInformation("0");
            }
        }
        else if (foundType.Equals("2 Gold Alpine4"))
        {
            if (!playerControllerReference.pickedUp2GoldInAlpineLakeCave4)
            {
                playerControllerReference.SetTextPhrasesState((int)PlayerController.textPhrasesStates.HiddenGold2FoundTextPhrase);
                playerControllerReference.gold += 2;
                playerControllerReference.pickedUp2GoldInAlpineLakeCave4 = true;
                playerControllerReference.referenceTo2GoldInAlpineLakeCave4.SetActive(false);
                playerControllerReference.referenceAudioScript.PlaySFX("Find Gold", playerControllerReference.transform.position, 1);
                playerControllerReference.DoSaveGlobalGameInformation("0");
            }
        }
        else if (foundType.Equals("2 Gold Alpine5"))
        {
            if (!playerControllerReference.pickedUp2GoldInAlpineLakeCave5)
            {
                playerControllerReference.SetTextPhrasesState((int)PlayerController.textPhrasesStates.HiddenGold2FoundTextPhrase);
                playerControllerReference.gold += 2;
                playerControllerReference.pickedUp2GoldInAlpineLakeCave5 = true;
                playerControllerReference.referenceTo2GoldInAlpineLakeCave5.SetActive(false);
                playerControllerReference.referenceAudioScript.PlaySFX("Find Gold", playerControllerReference.transform.position, 1);
                playerControllerReference.DoSaveGlobalGameInformation("0");
            }
        }
    }
}
