/*
 * Lazily finds and caches the scene's object of type T, and searches again whenever the cache is
 * null or the object has been destroyed.
 */
using UnityEngine;

public class InstancedMonoBehaviour<T> : MonoBehaviour where T : InstancedMonoBehaviour<T>
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if(instance)
                return instance;
            else
            {
                instance = FindObjectOfType(typeof(T)) as T;
                return instance;
            }
        }
    }
}
