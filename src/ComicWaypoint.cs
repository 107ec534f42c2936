/*
 * Links comic waypoints into a chain. Only Next needs setting, since Awake sets each Next's
 * Previous, and the scene view draws a line to Next.
 */
using UnityEngine;
public class ComicWaypoint : MonoBehaviour {

	public ComicWaypoint Next;
	public ComicWaypoint Previous;
	public AnimationCurve MovementCurve;
	public float SpeechBubbleSpeed;
	public int PageIndex;
	
	void Awake () {
		if (Next != null) {
			Next.Previous = this;
		}
	}
	void OnDrawGizmos () {
		if (Next != null) {
			Gizmos.DrawLine (transform.position + Vector3.right, Next.transform.position);
		}
	}
}
