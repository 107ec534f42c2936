using UnityEngine;

// An explorable area, seen through its own camera
public class Adventure : MonoBehaviour
{
    public Camera Camera;

    public static Adventure GetAdventureByName(string name)
    {
        Adventure a = null;
        var obj = GameObject.Find(name);
        if (obj != null)
        {
            a = obj.GetComponent<Adventure>();
        }
        return a;
    }
}
