// Stand-in for NGUI's UICamera: the object under the pointer, message delivery, and the click the host performs.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;

	public static void Notify(GameObject go, string message, object arg)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	// A press and release on go; refused (false) when go is inactive or has no enabled collider.
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy || go.collider == null || !go.collider.enabled)
			return false;
		GameObject was = hoveredObject;
		hoveredObject = go;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		hoveredObject = was;
		return true;
	}
}
