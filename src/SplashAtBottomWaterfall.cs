/*
 * Plays the "Random Jump" sound effect five times at the player's position through the player's
 * audio script whenever a falling body enters this trigger. The PlayerController it uses is looked
 * up on the object named Player in Awake.
 */
using UnityEngine;

public class SplashAtBottomWaterfall : MonoBehaviour
{
    public PlayerController PlayerControllerReference;

    void Awake()
    {
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Negative y velocity means the body is moving down, so only bodies falling faster than
        // 0.15 units per second set off the sounds.
        if (collision.gameObject.GetComponent<Rigidbody2D>().velocity.y < -0.15f)
        {
            PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", PlayerControllerReference.transform.position);
            PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", PlayerControllerReference.transform.position);
            PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", PlayerControllerReference.transform.position);
            PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", PlayerControllerReference.transform.position);
            PlayerControllerReference.referenceAudioScript.PlaySFX("Random Jump", PlayerControllerReference.transform.position);
        }
    }
}
