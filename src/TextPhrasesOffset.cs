/*
 * Keeps a text phrase on screen next to the player while one is showing. LateUpdate runs after
 * every Update in the frame, and each time it checks the controller's textPhrasesState; when that
 * is nonzero it moves this object's RectTransform to the player's position, with the height capped
 * at 4.329. Outside levels 11, 12 and 16 it also keeps the text's estimated width inside the x
 * range 0 to 6.4. It lowers the text a little while the player is fishing with facingDirection
 * equal to 1.
 */
using UnityEngine;
using TMPro;

public class TextPhrasesOffset : MonoBehaviour
{
    public PlayerController PlayerControllerReference;

    void Awake()
    {
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (PlayerControllerReference.textPhrasesState != 0)
        {
            if(PlayerControllerReference.currentLevelNumber != 11 && PlayerControllerReference.currentLevelNumber != 16 && PlayerControllerReference.currentLevelNumber != 12)
            {
                float yReduceIfTooHigh = PlayerControllerReference.transform.position.y;

                if (PlayerControllerReference.transform.position.y > 4.329f)
                {
                    yReduceIfTooHigh = 4.329f;
                }

                // Estimates half the text's width as 0.65 units per 24 characters. With 48
                // characters, tempTextSize is 2 and the margin is 1.3. A player at x 0.5 gets
                // amountToGoOver 0.8, which puts the text at 1.3; a player at x 5.6 gets 5.1 - 5.6
                // = -0.5, which puts it at 5.1. Empty text gives a margin of 0.
                float tempTextSize = ((float)GetComponent<TextMeshPro>().text.Length) / 24f;

                if(PlayerControllerReference.transform.position.x < 0.65f * tempTextSize)
                {
                    float amountToGoOver = (0.65f * tempTextSize) - (PlayerControllerReference.transform.position.x);
                    GetComponent<RectTransform>().position = new Vector2(PlayerControllerReference.transform.position.x + amountToGoOver,yReduceIfTooHigh);
                }
                else if (PlayerControllerReference.transform.position.x > 6.4f - (0.65f * tempTextSize))
                {
                    float amountToGoOver = (6.4f - 0.65f * tempTextSize) - (PlayerControllerReference.transform.position.x);

                    GetComponent<RectTransform>().position = new Vector2(PlayerControllerReference.transform.position.x + amountToGoOver, yReduceIfTooHigh);
                }
                else
                {
                    GetComponent<RectTransform>().position = new Vector2(PlayerControllerReference.transform.position.x, yReduceIfTooHigh);
                }
            
                // This offset is applied after the clamped position has been set, so it stacks on
                // top of it and only on these levels.
                if(PlayerControllerReference.facingDirection == 1 && !(PlayerControllerReference.fishingState.Equals(PlayerController.fishingStates.Nothing)))
                {
                    RectTransform rectTransformOfText = GetComponent<RectTransform>();
                    rectTransformOfText.position += new Vector3(0f, -0.2f, 0f);
                }
            }
            else
            {
                float yReduceIfTooHigh = PlayerControllerReference.transform.position.y;

                if (PlayerControllerReference.transform.position.y > 4.329f)
                {
                    yReduceIfTooHigh = 4.329f;
                }

                GetComponent<RectTransform>().position = new Vector2(PlayerControllerReference.transform.position.x, yReduceIfTooHigh);
            }
        }
    }
}
