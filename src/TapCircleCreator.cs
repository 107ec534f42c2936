/*
 * Spawns tap circles as children of this object from one of two prefabs, preferring the newer
 * prefab whenever it is assigned.
 */
using UnityEngine;

public class TapCircleCreator : MonoBehaviour 
{
	public GameObject circlePrefab;
	public GameObject newCirclePrefab;

	public void StartTapFeature(float timeWindow, float inner, float middle, float outer, Vector3 viewportPosition, string circleId, TapCircleTapped onTap, int soundNum = 1)
	{
		if(newCirclePrefab)
		{
			StartNewTapFeature(timeWindow, viewportPosition, circleId, onTap, soundNum);
			return;
		}

		// Clamping keeps the clip name between combo_1 and combo_3, so a request for 5 plays
		// combo_3.
		soundNum = Mathf.Clamp(soundNum, 1, 3);

		GameObject go = (GameObject)GameObject.Instantiate(circlePrefab);
		go.transform.parent = this.transform;
		TapCircle circle = go.GetComponent<TapCircle>();
		circle.CircleId = circleId;
		circle.OnTap = onTap;

		// lifeTime must be set before SetupCircle, which derives fadeInTime from it, and the
		// parent must be set before it too, since the position set there is local.
		circle.lifeTime = timeWindow;
		circle.soundNum = soundNum;

		circle.SetupCircle(viewportPosition);
		circle.Init();
	}

	public NewTapCircle StartNewTapFeature(float timeWindow, Vector3 viewportPosition, string circleId, TapCircleTapped onTap, int soundNum = 1)
	{
		soundNum = Mathf.Clamp(soundNum, 1, 3);
		
		GameObject go = (GameObject)GameObject.Instantiate(newCirclePrefab);
		go.transform.parent = this.transform;
		NewTapCircle circle = go.GetComponent<NewTapCircle>();
		circle.CircleId = circleId;
		circle.OnTap = onTap;
		
		circle.lifeTime = timeWindow;
		circle.soundNum = soundNum;
		
		circle.SetupCircle(viewportPosition);
		circle.Init();

		return circle;
	}
}
