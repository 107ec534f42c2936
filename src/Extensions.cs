/*
 * Extension methods that fade a GameObject's material alpha in or out by running a coroutine on
 * GameHandler.Instance. The optional callback is invoked once, when the fade ends.
 */
using UnityEngine;
using System;
using System.Collections;

public static class Extensions
{
    public static void FadeIn(this GameObject gameObject, Action finished = null)
    {
        GameHandler.Instance.StartCoroutine(fadeInOverlay(gameObject, finished));
    }

    /// <summary>
    /// Alpha rises by Time.deltaTime per frame, so a fade from 0 takes about one second whatever
    /// the frame rate. It is then clamped to exactly 1.
    /// </summary>
    private static IEnumerator fadeInOverlay(GameObject Overlay, Action finished)
    {
        while (true)
        {
            Overlay.renderer.material.color += new Color(0, 0, 0, 1) * Time.deltaTime;
            if (Overlay.renderer.material.color.a >= 1)
            {
                Overlay.renderer.material.color = new Color(Overlay.renderer.material.color.r, Overlay.renderer.material.color.g, Overlay.renderer.material.color.b, 1);

                if (finished != null)
                    finished();
                break;
            }
            // Waits for the end of each frame between steps.
            yield return new WaitForEndOfFrame();
        }
    }

    public static void FadeOut(this GameObject gameObject, Action finished = null)
    {
        GameHandler.Instance.StartCoroutine(fadeOutOverlay(gameObject, finished));
    }

    private static IEnumerator fadeOutOverlay(GameObject Overlay, Action finished)
    {
        while (true)
        {
            Overlay.renderer.material.color -= new Color(0, 0, 0, 1) * Time.deltaTime;
            // Stops at 0.01 rather than at 0, then snaps alpha to exactly 0 before calling the
            // callback.
            if (Overlay.renderer.material.color.a <= 0.01f)
            {
                Overlay.renderer.material.color = new Color(Overlay.renderer.material.color.r, Overlay.renderer.material.color.g, Overlay.renderer.material.color.b, 0);
                if (finished != null)
                    finished();
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
