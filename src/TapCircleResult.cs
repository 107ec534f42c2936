/// <summary>
/// Tap outcomes: failed, or a hit on the outer, middle or inner ring.
/// </summary>
public enum TapCircleResult
{
    FAILED,
    OUTER,
    MIDDLE,
    INNER
}
