/// <summary>
/// Icon placement on either the left or the right side.
/// </summary>
public enum IconPos
{
    LEFT,
    RIGHT
}
