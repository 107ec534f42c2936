/// <summary>
/// The three top-level game states: comic, adventure and challenge.
/// </summary>
public enum GameState
{
    COMIC,
    ADVENTURE,
    CHALLENGE
}
