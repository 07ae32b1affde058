/*
 * Feeds an on-screen joystick into PlayerController each frame. While pressingDown is true, it
 * clamps each axis to ±maxRadius and scales it by movementSpeed into joyStickX and joyStickY.
 * Otherwise it writes zeros. Start must first find the object named "Player".
 */
using UnityEngine;

public class bl_ControllerExample : MonoBehaviour
{
    [SerializeField] private bl_Joystick Joystick;
    [SerializeField] private float Speed = 5f;

    PlayerController PlayerControllerReference;

    float movementSpeed = 25f;
    float maxRadius = 0.04f;

    public float distance = 0;

    private void Start()
    {
        PlayerControllerReference = GameObject.Find("Player").GetComponent<PlayerController>();
    }

    void Update()
    {
        if(PlayerControllerReference.pressingDown == true)
        {
            float yValue = Joystick.Vertical;
            float xValue = Joystick.Horizontal;

            // Clamping at 0.04 and then scaling by 25 caps each output at ±1. For example,
            // Horizontal 0.02 gives 0.5, and 0.3 gives 1.
            if (xValue > maxRadius)
            {
                xValue = maxRadius;
            }
            if (xValue < -maxRadius)
            {
                xValue = -maxRadius;
            }
            if (yValue > maxRadius)
            {
                yValue = maxRadius;
            }
            if (yValue < -maxRadius)
            {
                yValue = -maxRadius;
            }
            PlayerControllerReference.joyStickX = xValue * movementSpeed;
            PlayerControllerReference.joyStickY = yValue * movementSpeed;
        }
        else
        {
            PlayerControllerReference.joyStickX = 0;
            PlayerControllerReference.joyStickY = 0;
        }
    }
}
