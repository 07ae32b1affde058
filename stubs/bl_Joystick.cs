// Stand-in for the joystick pack's on-screen stick (outside code): the pointer's drag from where it
// was pressed, in the canvas's space, while it is held.
using UnityEngine;

public class bl_Joystick : MonoBehaviour
{
    Vector3 pressedAt;

    public float Horizontal { get; private set; }
    public float Vertical { get; private set; }

    void Update()
    {
        Canvas canvas = GetComponentInParent<Canvas>();
        if (Input.GetMouseButtonDown(0))
        {
            pressedAt = canvas.TouchPosition(0);
        }
        if (Input.GetMouseButton(0))
        {
            Vector3 drag = canvas.TouchPosition(0) - pressedAt;
            Horizontal = drag.x;
            Vertical = drag.y;
        }
        else
        {
            Horizontal = 0;
            Vertical = 0;
        }
    }
}
