/// <summary>
/// Callback signature that receives only the Challenge it concerns.
/// </summary>
public delegate void ChallengeDelegate(Challenge challenge);
