using System;

public class PlayerTeam : InstancedMonoBehaviour<PlayerTeam>
{
  /// <summary>
  /// Gets the character with the specified name
  /// </summary>
  /// <returns>The character.</returns>
  /// <param name="name">Name.</param>
  public PlayerCharacter GetCharacter(string name)
  {
    // Returns the first character component with the exact name, or null if none matches.
    return Array.Find(GetComponents<PlayerCharacter>(), delegate(PlayerCharacter x) { return x.Name == name; });
  }

  public PlayerCharacter[] GetAllCharacters()
  {
    // Characters are components on the team object itself.
    return GetComponents<PlayerCharacter>();
  }
}
