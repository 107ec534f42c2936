/// <summary>
/// Callback giving a tapped circle's string id and its TapCircleResult.
/// </summary>
public delegate void TapCircleTapped(string circleId, TapCircleResult result);
