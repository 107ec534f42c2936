using UnityEngine;
using System.Collections.Generic;

public class SoundManager : InstancedMonoBehaviour<SoundManager>
{
  //AddForMusicSource
  public static float MUSIC_VOLUME = 0.1f;
  public List<SoundClipManager> managers;
  //End

  public List<AudioClip> Clips;

  void Start ()
  {
    //AddForMusicSource
    foreach (var man in GetComponentsInChildren<SoundClipManager>())
    {
      // Adds child managers to the list, so any assigned in the inspector are kept as well.
      managers.Add(man);
    }
  }

  public SoundClipManager GetManager(string name)
  {
    // Matches on the GameObject name; returns null if none matches.
    return managers.Find(x => x.name == name);
  }
}
