/*
 * Abstract base for per-challenge GUIs, giving subclasses two cameras plus setup and end hooks.
 */
using UnityEngine;

public abstract class ChallengeGUI : MonoBehaviour
{
		public Camera ViewportCamera;
		public Camera ChallengeCamera;

		public abstract void Initialize (Challenge challenge);

		public abstract void ChallengeEnded (Challenge c, ChallengeOutcome outcome);
}
