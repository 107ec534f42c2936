/// <summary>
/// Callback for a finished challenge, giving its outcome but no trigger.
/// </summary>
public delegate void ChallengeFinishedDelegate(Challenge challenge, ChallengeOutcome outcome);
