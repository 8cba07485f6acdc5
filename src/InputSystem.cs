using System.Reactive.Subjects;
using UnityEngine;

/// <summary>
/// Reads the pointer each frame, sends its down, move and up events, and touches the
/// TouchObject under a press.
/// </summary>
public class InputSystem : Singleton<InputSystem>
{
    public static Subject<InputEventData> eOnInput = new Subject<InputEventData>();

    public Vector2 curPosition;

    void Update()
    {
        curPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            eOnInput.OnNext(new InputEventData(InputEventType.onDown, curPosition));
            Collider2D hit = Physics2D.OverlapPoint(curPosition);
            TouchObject touch = hit != null ? hit.GetComponent<TouchObject>() : null;
            if (touch != null)
                touch.OnTouch();
        }
        else if (Input.GetMouseButton(0))
        {
            eOnInput.OnNext(new InputEventData(InputEventType.onMove, curPosition));
        }
        else if (Input.GetMouseButtonUp(0))
        {
            eOnInput.OnNext(new InputEventData(InputEventType.onUp, curPosition));
        }
    }
}
