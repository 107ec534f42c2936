/*
 * Places a challenge camera in one of two ways: it snaps once to a transform, or it tracks a
 * CombatChallengeEntity with a fixed world offset and rotation.
 */
using UnityEngine;

public class ChallengeCameraPather : MonoBehaviour 
{
	CombatChallengeEntity target;
	Vector3 offset;
	Quaternion rot;
	public void MoveToPoint (Transform point) {
		// Clearing the target stops Update from overwriting the snapped pose.
		target = null;
		transform.position = point.position;
		transform.rotation = point.rotation;
	}

	public void FollowTarget (CombatChallengeEntity target, Vector3 offset, Quaternion rot) {
		this.rot = rot;
		this.offset = offset;
		this.target = target;
	}

	void Update () {
		if (target != null) {
			transform.position = target.transform.position + offset;
			transform.rotation = rot;
		}
	}
}
