/*
 * Extension helpers: ExecuteIn runs an action after a delay by starting a coroutine, and
 * GetGameObjectPath builds an object's hierarchy path.
 */
using UnityEngine;
using System.Collections;
using System;

public static class LAHelpers 
{

    public static void ExecuteIn(this MonoBehaviour from,float delay,Action action)
    {
        ExecuteIn(delay, action, from);
    }

    public static void ExecuteIn(this float delay,Action action,MonoBehaviour from=null)
    {
        if (from != null)
        {
            from.StartCoroutine(executeIn(delay,action));
        }
        else
        {
            // Without a host, the coroutine runs on GameHandler's instance.
            GameHandler.Instance.StartCoroutine(executeIn(delay, action));
        }

    }

    private static IEnumerator executeIn(float delay,Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }



    public static string GetGameObjectPath(this GameObject obj)
    {
        string path = "/" + obj.name;
        while (obj.transform.parent != null)
        {
            obj = obj.transform.parent.gameObject;
            // Each parent is prepended, so a child B under root A yields "/A/B".
            path = "/" + obj.name + path;
        }
        return path;
    }
}
