/// <summary>
/// Callback for a finished challenge, with the TriggerBase it came from and its outcome.
/// </summary>
public delegate void ChallengeFinished(Challenge challenge, TriggerBase triggeredFrom, ChallengeOutcome outcome);
