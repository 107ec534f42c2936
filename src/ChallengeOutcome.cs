/// <summary>
/// The three ways a challenge can end: player win, loss or flee.
/// </summary>
public enum ChallengeOutcome
{
    PLAYER_WIN,
    PLAYER_LOSS,
    PLAYER_FLEE
}
