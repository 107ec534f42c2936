/*
 * Plays clips by name from the shared SoundManager clip list on one of two audio sources.
 * FadeToClip cross-fades between them. The active source fades to silence and stops, while the
 * other starts the new clip at zero volume and rises. When the rise finishes, the two sources swap
 * roles, so the next fade runs the other way.
 */
using System;
using System.Collections;
using UnityEngine;

public class SoundClipManager : MonoBehaviour
{
  public AudioSource ActiveSource;
  public AudioSource fadeSource;

  public SoundManager SoundClipMananger;

  void Start()
  {
    ActiveSource = GetComponent<AudioSource>();
    SoundClipMananger = SoundManager.Instance;
  }
  public void PlayClip(string clipname, float volume)
  {
    PlayClip(ActiveSource, clipname, volume);
  }

  public void PlayClip(string clipname)
  {
    PlayClip(ActiveSource, clipname, 1);
  }

  void PlayClip(AudioSource source, string clipname, float volume = 1)
  {
    // Find returns null when no clip has that name.
    source.clip = SoundClipMananger.Clips.Find(x => x.name == clipname);
    source.volume = volume;
    source.Play();
  }

  public void FadeToClip(string clipName, float toVolume = 1f)
  {
    // Captured now because ActiveSource is reassigned in the completion callback.
    AudioSource from = ActiveSource;
    StartCoroutine(FadeToVolume(ActiveSource, 0, (x) => x.Stop()));
    PlayClip(fadeSource, clipName, 0);
    StartCoroutine(FadeToVolume(fadeSource, toVolume, x =>
    {
      fadeSource = from;
      ActiveSource = x;
    }));
  }

  IEnumerator FadeToVolume(AudioSource source, float volume, Action<AudioSource> onDone = null)
  {
    while (true)
    {
      // Each frame closes a deltaTime×0.5 share of the gap, e.g. about 0.8% at 60 fps, so the
      // change slows near the target.
      source.volume = Mathf.Lerp(source.volume, volume, Time.deltaTime * 0.5f);
      // Snaps within 0.01 so the loop can end, since the easing alone never reaches the target
      // exactly.
      if (Mathf.Abs(source.volume - volume) <= 0.01f)
      {
        source.volume = volume;
        break;
      }
      yield return new WaitForEndOfFrame();
    }
    if (onDone != null)
    {
      onDone(source);
    }
  }


  public void Stop()
  {
    ActiveSource.Stop();
  }
}
