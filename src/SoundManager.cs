/*
 * Shared holder of the audio clip list and of the SoundClipManager children, which GetManager
 * looks up by object name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : InstancedMonoBehaviour<SoundManager>
{
  public static float MUSIC_VOLUME = 0.1f;
  public List<SoundClipManager> managers;

  public List<AudioClip> Clips;

  void Start ()
  {
    // Children are appended to the list set in the inspector rather than replacing it.
    foreach (var man in GetComponentsInChildren<SoundClipManager>())
    {
      managers.Add(man);
    }
  }

  public SoundClipManager GetManager(string name)
  {
    return managers.Find(x => x.name == name);
  }
}
