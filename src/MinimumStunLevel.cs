/// <summary>
/// The minimum hit condition a stun needs: impossible, any, crit, or mid or crit.
/// </summary>
public enum MinimumStunLevel
{
    IMPOSSIBLE,
    ANY,
    CRIT,
    MID_OR_CRIT
}
