using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ComicInputHandler : MonoBehaviour {
	
	public GameObject PagesCamera;
	public GameObject DebugPageToFade;
	public GameObject DebugPageToFade2;
	public GameObject LockedToPagesCamera;
	public GameObject Adventure01Camera;
	public GameHandler Adventure02Camera;
    public ComicCamera ComicCamera;
	
	// Update is called once per frame
	void Update () {
		
		// do the process of moving the Camera
		if(Input.GetKey(KeyCode.DownArrow))
        {
            // The pages camera moves along world axes at 3 units per second, while
            // LockedToPagesCamera moves along its own up and right axes. The two stay in step only
            // while that object is unrotated.
            PagesCamera.transform.position -= Vector3.up * Time.deltaTime * 3;
			if(LockedToPagesCamera != null)
			{
				LockedToPagesCamera.transform.position -= LockedToPagesCamera.transform.up * Time.deltaTime * 3;
			}
        }
        if(Input.GetKey(KeyCode.UpArrow))
        {
            PagesCamera.transform.position += Vector3.up * Time.deltaTime * 3;
			
			if(LockedToPagesCamera != null)
			{
				LockedToPagesCamera.transform.position += LockedToPagesCamera.transform.up * Time.deltaTime * 3;
			}
        }
        if(Input.GetKey(KeyCode.RightArrow))
        {
            PagesCamera.transform.position += Vector3.right * Time.deltaTime * 3;
			if(LockedToPagesCamera != null)
			{
				LockedToPagesCamera.transform.position += LockedToPagesCamera.transform.right * Time.deltaTime * 3;
			}
        }
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            PagesCamera.transform.position -= Vector3.right * Time.deltaTime * 3;
			if(LockedToPagesCamera != null)
			{
				LockedToPagesCamera.transform.position -= LockedToPagesCamera.transform.right * Time.deltaTime * 3;
			}
        }
		if(Input.GetKeyDown(KeyCode.S))
		{
			// The target is computed from the camera's current position, not from its previous
			// target.
			ComicCamera.MoveTo(ComicCamera.transform.position - Vector3.up * 4);
		}

		if (Input.GetKeyDown (KeyCode.U)) {
			var chal = GameObject.Find("Challenge00_Initial Slime").GetComponent<Challenge>();
			var camlockPoint = GameObject.Find("CameraLock_Slime");
			ComicCamera.Instance.LockCameraToPoint(chal.Camera, camlockPoint.transform.position);
			chal.StartChallenge(true, null, false);
		}
		if (Input.GetKeyDown (KeyCode.I)) {
			var chal2 = GameObject.Find("Challenge01_Run And Slime Battle").GetComponent<Challenge>();
			var camlockPoint = GameObject.Find("CameraLock_2Slime");
			ComicCamera.Instance.LockCameraToPoint(chal2.Camera, camlockPoint.transform.position);
			chal2.StartChallenge(true, null, false);
		}

		if (Input.GetKeyDown (KeyCode.J)) {
			var adS = GameObject.Find("Adventure01_Cave_Mid").GetComponent<Adventure>();
			var camlockPoint = GameObject.Find("CameraLock_Adventure_Cave_Mid");
			ComicCamera.Instance.LockCameraToPoint(adS.Camera, camlockPoint.transform.position);
			// ComicCamera holds one locked camera and point, so this second call replaces the
			// Cave_Mid lock set just above.
			adS = GameObject.Find("Adventure01_Cave_Top").GetComponent<Adventure>();
			camlockPoint = GameObject.Find("CameraLock_Adventure_Cave_Top");
			ComicCamera.Instance.LockCameraToPoint(adS.Camera, camlockPoint.transform.position);
		}
		
	}
	IEnumerator FadeInPage(GameObject debugPageToFade)
	{
		while(true)
		{
			
			// Alpha rises by Time.deltaTime per frame, about one second from 0 to 1, and the check
			// comes after the add.
			debugPageToFade.renderer.material.color += new Color(0,0,0,1) * Time.deltaTime;
			if(debugPageToFade.renderer.material.color.a >= 1)
			{
				// Snaps alpha to exactly 1 so overshoot does not linger.
				debugPageToFade.renderer.material.color = new Color(debugPageToFade.renderer.material.color.r, debugPageToFade.renderer.material.color.g, debugPageToFade.renderer.material.color.b, 1);
				
				break;
			}
			// WaitForEndOfFrame resumes after the frame is rendered, so each step is shown for one
			// frame.
			yield return new WaitForEndOfFrame();
			
		}
	}
	IEnumerator FadeOutPage (GameObject debugPageToFade)
	{
		while(true)
		{
			debugPageToFade.renderer.material.color -= new Color(0,0,0,1) * Time.deltaTime;
			// A threshold of 0.01 ends the fade slightly early, and the exact 0 is then written.
			if(debugPageToFade.renderer.material.color.a <= 0.01f)
			{
				debugPageToFade.renderer.material.color = new Color(debugPageToFade.renderer.material.color.r, debugPageToFade.renderer.material.color.g, debugPageToFade.renderer.material.color.b, 0);
					
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		
	}
}
