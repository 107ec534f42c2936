/*
 * Logs a message each frame the pointer is over this object's collider.
 */
using UnityEngine;

public class OnHover : MonoBehaviour 
{
	
	void OnMouseOver()
	{
		Debug.Log("Hovering!");
	}
}
