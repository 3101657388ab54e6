using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen pad on the canvas. While a finger is down on it, GetDirection gives the direction of the
/// drag from where that finger came down: x turns the aim, y sets the force.
/// </summary>
public class SimpleTouchPad : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public bool isUsingTouchPad;

    private Vector2 origin;
    private Vector2 direction;
    private int pointerID;

    public void OnPointerDown(PointerEventData data)
    {
        // A second finger coming down does not take the pad over.
        if (isUsingTouchPad) return;
        isUsingTouchPad = true;
        pointerID = data.pointerId;
        origin = data.position;
        direction = Vector2.zero;
    }

    public void OnDrag(PointerEventData data)
    {
        if (!isUsingTouchPad || data.pointerId != pointerID) return;
        direction = (data.position - origin).normalized;
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (data.pointerId != pointerID) return;
        isUsingTouchPad = false;
        direction = Vector2.zero;
    }

    public Vector2 GetDirection()
    {
        return direction;
    }
}
