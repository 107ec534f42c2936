// Stand-in for NGUI's UICamera: the object under the pointer, message delivery, and the click the host performs.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
	static int hoverFrame;

	// Each frame the first UI camera whose ray from the mouse hits a collider sets the hovered object.
	void Update()
	{
		if (hoverFrame != Player.FrameCount)
		{
			hoverFrame = Player.FrameCount;
			hoveredObject = null;
		}
		RaycastHit hit;
		if (hoveredObject == null && camera != null && camera.enabled && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 100f))
			hoveredObject = hit.collider.gameObject;
	}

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
