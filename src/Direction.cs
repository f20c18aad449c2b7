/// <summary>
/// The way the character is dragged along a stroke.
/// </summary>
public enum Direction
{
    Right,
    Left,
    Up,
    Down
}
