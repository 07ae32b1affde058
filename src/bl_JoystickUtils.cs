using UnityEngine;
using UnityEngine.UI;

public static class bl_JoystickUtils
{
    /// <summary>
    /// For get the touch position based on the sistem
    /// </summary>
    public static Vector3 TouchPosition(this Canvas _Canvas, int touchID)
    {
        Vector3 position = Vector3.zero;
        // The touch at touchID is read while it is down; otherwise the mouse pixel position.
        Vector3 screenPos = Input.mousePosition;
        if (touchID >= 0 && touchID < Input.touchCount)
        {
            screenPos = Input.GetTouch(touchID).position;
        }
        // Overlay canvases use that pixel position directly. Camera canvases map it into
        // canvas space, then into world space. Any other mode returns Vector3.zero.
        if(_Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            position = screenPos;
        }else if(_Canvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            Vector2 anchoredPosition = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_Canvas.transform as RectTransform, screenPos, _Canvas.worldCamera, out anchoredPosition);
            position = _Canvas.transform.TransformPoint(anchoredPosition);
        }
        return position;
    }
}
