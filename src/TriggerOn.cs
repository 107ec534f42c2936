/// <summary>
/// What fires a trigger: a click, a global message, or a challenge won or lost.
/// </summary>
public enum TriggerOn
{
    CLICKED,
    GLOBAL_MESSAGE,
    CHALLENGE_WON,
    CHALLENGE_LOST
}
