using UnityEngine;

public class ChallengeCameraPather : MonoBehaviour 
{
	CombatChallengeEntity nate;
	Vector3 offset;
	Quaternion rot;
	/// <summary>
	/// Clearing the follow target first stops Update from pulling the camera back onto the entity
	/// next frame.
	/// </summary>
	public void MoveToPoint (Transform point) {
		nate = null;
		transform.position = point.position;
		transform.rotation = point.rotation;
	}

	public void FollowTarget (CombatChallengeEntity nate, Vector3 offset, Quaternion rot) {
		this.rot = rot;
		this.offset = offset;
		this.nate = nate;
	}

	void Update () {
		if (nate != null) {
			// Applied every frame, so the camera tracks the entity at a fixed offset with a fixed
			// rotation that ignores the entity's own rotation.
			transform.position = nate.transform.position + offset;
			transform.rotation = rot;
		}
	}
}
