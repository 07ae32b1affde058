using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ExitType is set per Animator state; only 11, 17, 150 and 151 act on exit, and only 500 acts on
/// enter.
/// </summary>
public class PlayerFishingStateMachineBehaviors : StateMachineBehaviour
{
    public int ExitType;
    private PlayerController playerControllerReference; //Reference to the PlayerController.cs script.

    private void Awake()
    {
        // Needs a scene object named exactly "Player" carrying PlayerController when this
        // behaviour wakes.
        playerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (ExitType == 11)
        {
            playerControllerReference.ChangeFishingState((int)PlayerController.fishingStates.CastingFrames3);
        }
        else if (ExitType == 17)
        {
            playerControllerReference.ChangeFishingState((int)PlayerController.fishingStates.DelayAfterNetting9);
            playerControllerReference.referenceAudioScript.PlaySFX("Random Jump", playerControllerReference.transform.position, 1.0f);
        }
        else if (ExitType == 150)
        {
            playerControllerReference.completedCastAnimation = true;
        }
        else if (ExitType == 151)
        {
            // Clears both cast flags so the next cast starts from scratch.
            playerControllerReference.completedCast = false;
            playerControllerReference.completedCastAnimation = false;
        }
    }

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (ExitType == 500)
        {
            playerControllerReference.StartSetBaitInWaterAfterDelayCoroutine();
        }
    }
}
