/*
 * Comic camera that stores a move target and shakes its local position on request. While another
 * camera is locked to a world point, it crops that camera in LateUpdate. For an on-screen point,
 * the viewport then covers the area right of and below the point. UnlockCamera restores that
 * camera's full rect and default projection. Also shows the restart button and starts the
 * challenge finish screen.
 */
using UnityEngine;
using System.Collections;

public class ComicCamera : InstancedMonoBehaviour<ComicCamera>
{
    public Vector3 TargetPoint;
    public Camera LockedCamera;
    public Vector3 LockedPoint;
    public GameObject CombatChallengeLoadingScreen;
    public ComicRestartChallengeButton RestartButton;
    bool shaking;

	void Awake() 
	{ TargetPoint = transform.position; }

    public void MoveTo(Vector3 targetPoint) { TargetPoint = targetPoint; }
    
    public void LockCameraToPoint(Camera pcam, Vector3 point) { LockedCamera = pcam; LockedPoint = point; }
	public void UnlockCamera () {
		if (LockedCamera != null) { LockedCamera.rect = new Rect(0, 0, 1, 1); LockedCamera.ResetProjectionMatrix(); }
		LockedCamera = null;
	}

    void LateUpdate()
    {
        UpdateCameraLock();
    }
    
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.B) && !shaking) {
			// Debug key: half-second shake with a 0.1 unit amplitude; ignored while one runs.
			StartCoroutine (Shake (0.5f, 0.1f));
		}
	}
	
	IEnumerator Shake (float duration, float magnitude) {

        shaking = true;
        float elapsed = 0f;
        Vector3 originalCamPos = transform.localPosition;
        
        while (elapsed < duration) {
            
            elapsed += Time.deltaTime;          
            
            float percentComplete = elapsed / duration;         
            // The shake keeps full amplitude for the first 75% of the duration, then fades
            // linearly to 0. At 87.5%, 4*0.875-3 = 0.5, so damper is 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
            
			// map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;
            
            transform.localPosition = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
            
            yield return null;
        }
		
		// Restoring the position captured at the start leaves no drift.
		transform.localPosition = originalCamPos;
		shaking = false;
    }
	
	void UpdateCameraLock () {

		if (LockedCamera == null) { return; }
			
		// This object's own camera gives the lock point's screen position in 0..1 viewport units.
		Vector3 viewportPoint = camera.WorldToViewportPoint(LockedPoint);

        Vector2 normalDirection = new Vector2();
        normalDirection.y = 1f - viewportPoint.y;
        normalDirection.x = -viewportPoint.x;
            
        // A point at viewport (0.4, 0.7) yields rect x 0.4, width 0.6 and height 0.7, with
        // orientation (-1, 1).
        Rect cameraRect = new Rect(0, 0, 1, 1);
        Vector2 cameraOrientation = Vector2.one;

        if (normalDirection.y >= 0) {
            cameraRect.height = 1f-normalDirection.y;
            cameraOrientation.y = 1;
        }
        else {
            cameraRect.y = -normalDirection.y;
            cameraRect.height = 1f+normalDirection.y;
            cameraOrientation.y = -1;
        }

        if (normalDirection.x >= 0) {
            cameraRect.width = 1f-normalDirection.x;
            cameraOrientation.x = 1;
        }
        else {
            cameraRect.x = -normalDirection.x;
            cameraRect.width = 1f+normalDirection.x;
            cameraOrientation.x = -1;
        }
        
        //Handle the case when cameraRect.width or cameraRect.height is zero (due to LockPoint being on screen edge).
        if (cameraRect.width == 0) { cameraRect.width = 0.001f; }
        if (cameraRect.height == 0) { cameraRect.height = 0.001f; }
        
        // Resetting to full screen first makes the base projection come from the full-screen
        // aspect rather than last frame's crop.
        LockedCamera.rect = new Rect(0, 0, 1, 1);
        LockedCamera.ResetProjectionMatrix();
        Matrix4x4 projection = LockedCamera.projectionMatrix;
        LockedCamera.rect = cameraRect;
        
        // The projection is scaled by 1/width and 1/height and shifted by orientation times (1 -
        // 1/width) and (1 - 1/height). Width 0.6 with orientation -1 gives an x scale of about
        // 1.67 and an x shift of about 0.67.
        Matrix4x4 cropMatrix = Matrix4x4.TRS( 
            new Vector3(cameraOrientation.x * (-1f / cameraRect.width + 1), cameraOrientation.y * (-1f / cameraRect.height + 1), 0f), 
            Quaternion.identity, 
            new Vector3(1f / cameraRect.width, 1f / cameraRect.height, 1)
        );
        
        LockedCamera.projectionMatrix = cropMatrix * projection;
	}

    public void DisplayRestartButton (System.Action handler) {
        RestartButton.gameObject.SetActive(true);
        // Assignment replaces any earlier handler instead of adding to it.
        RestartButton.RestartClicked = handler;

    }
    public void HideRestartButton () {
        RestartButton.gameObject.SetActive(false);
    }

    public void EnterChallengeFinish (float yPos, System.Action actionDone) {
        var finishScreen = GetComponentInChildren<ChallengeFinishedScreen>();
        // The finish screen's y becomes twice yPos and its z moves one unit further.
        finishScreen.transform.localPosition = new Vector3(finishScreen.transform.localPosition.x,
            yPos*2,
            finishScreen.transform.localPosition.z+1);
        finishScreen.SetupFinishScreen(actionDone);
        finishScreen.FinishScreenEnter();
    }
}
