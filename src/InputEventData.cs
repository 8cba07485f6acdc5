/*
 * Plain holder pairing an InputEventType with a 2D position, filled in by the constructor.
 */
using UnityEngine;

public class InputEventData
{
    public InputEventType type;
    public Vector2 position;
    
    public InputEventData(InputEventType _type, Vector2 _position)
    {
        type = _type;
        position = _position;
    }
}
