// Stand-in for the outside on-screen joystick control: dragging it turns its content toward the
// drag, the move handler runs each frame while it is held, and the end handler on release.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IEndDragHandler
{
    /// <summary>The knob; its z rotation is the drag direction.</summary>
    public RectTransform content;
    public Action<RectTransform> JoystickMoveHandle;
    public Action<RectTransform> JoystickEndHandle;
    bool dragging;

    public void OnDrag(PointerEventData eventData)
    {
        dragging = true;
        float degrees = (float)(Math.Atan2(eventData.position.y, eventData.position.x) * 180 / Math.PI);
        content.localEulerAngles = new Vector3(0, 0, degrees);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragging = false;
        JoystickEndHandle?.Invoke(content);
    }

    void Update()
    {
        if (dragging) JoystickMoveHandle?.Invoke(content);
    }
}
