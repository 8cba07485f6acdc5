/// <summary>
/// The three pointer phases that InputSystem sends with each event: down, move and up.
/// </summary>
public enum InputEventType
{
    onDown,
    onMove,
    onUp
}
