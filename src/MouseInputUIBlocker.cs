/*
 * Tracks whether the pointer is over this UI element. At Start it adds PointerEnter and
 * PointerExit entries to the required EventTrigger, and these set a static flag that all instances
 * share.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTrigger))]
public class MouseInputUIBlocker : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance, so the most recent enter or exit event from any element decides
    /// its value.
    /// </summary>
    public static bool BlockedByUI;

    private EventTrigger eventTrigger;
    private void Start()
    {
        eventTrigger = GetComponent<EventTrigger>();

        if (eventTrigger != null)
        {
            EventTrigger.Entry enter = new EventTrigger.Entry();
            enter.eventID = EventTriggerType.PointerEnter;
            enter.callback.AddListener((eventData) => { EnterUI(); });
            eventTrigger.triggers.Add(enter);

            EventTrigger.Entry exit = new EventTrigger.Entry();
            exit.eventID = EventTriggerType.PointerExit;
            exit.callback.AddListener((eventData) => { ExitUI(); });
            eventTrigger.triggers.Add(exit);
        }
    }

    public void EnterUI()
    {
        BlockedByUI = true;
    }

    public void ExitUI()
    {
        BlockedByUI = false;
    }
}
