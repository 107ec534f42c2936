/*
 * Drags the object tagged "Scroll" left and right with the mouse while the IndexButton reports
 * Active. Holding the button over a "Scroll" or "Issue" collider moves this object with the
 * cursor's x, and a rigidbody force capped at TopSpeed adds momentum. Local x is kept between
 * LeftPosition and RightPosition. Scroll is parented here and copies this object's local x and z
 * with a fixed Y. The first held frame records the grab, and later frames drag relative to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ChapterSwipeScript : MonoBehaviour {

	public Vector3 position;
	public Vector3 OldPosition;
	public Vector3 screenPoint;
	public Vector3 NewPosition;
	public Vector3 LockYAxis;
	public Vector3 offset;
	public Vector3 curScreenPoint;
	public Vector3 _Velocity; 
	public float _time;
	public float TopSpeed;
	public float StopSpeed;
	public Vector3 startPos;
	public bool MouseDown= false;
	public bool Swiping = false;
	public float swipeValueX;
	public float LeftPosition;
	public float RightPosition;
	public GameObject Scroll;
	public Camera Cam;
	public GameObject IndexButton;
	public bool IndexActive;
	public Vector3[] CenterPositions;
	public bool Active;
	public bool Updated;
	// Use this for initialization
	void Start () {
		// Y is recorded once here, and Update pins Scroll's local Y to it.
		LockYAxis = Scroll.transform.localPosition;
		IndexButton = GameObject.FindGameObjectWithTag("IndexButton");
	}
	void Swipe()
	{
		if(Active)
		{
			RaycastHit hit;
			Ray ray = Cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 1000))
			{
				Debug.DrawRay(ray.origin, ray.direction * 1000, Color.grey, 10);
				if(hit.collider.gameObject.tag == "Scroll")
				{
						startSwiping ();
					}
				else if(hit.collider.gameObject.tag == "Issue")
				{
					startSwiping();
				}
			}
		}
	}
	void startSwiping()
	{
		if(MouseDown == false)
		{
			// On the first frame of a press this records the cursor as OldPosition and stores the
			// offset between this object and the cursor's world point. The drag adds that offset
			// back.
			GameObject.FindGameObjectWithTag("Scroll").transform.parent = transform;
			Vector3 vec;
			if(Input.GetKey (KeyCode.Mouse0))
			{
				vec = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
				OldPosition = vec;
			}
			else
			{
				OldPosition = vec = Input.mousePosition;
			}
			screenPoint = Cam.WorldToScreenPoint(transform.position);
			offset = gameObject.transform.position - Cam.ScreenToWorldPoint(new Vector3(vec.x, transform.position.y, screenPoint.z));
		}
		else if (MouseDown == true)
		{
			Vector3 vec;
			if(Input.GetKey (KeyCode.Mouse0))
			{
				vec = new Vector3(Input.mousePosition.x, 0, 0);
				
				
			}
			
			else
			{
				vec = Input.mousePosition;
				
			}
			NewPosition = vec;
			curScreenPoint = new Vector3(vec.x, transform.position.y, screenPoint.z);
			gameObject.transform.position = Cam.ScreenToWorldPoint(curScreenPoint) + offset;
			// OldPosition stays at the grab point for the whole press, so the x part of the force
			// grows with the total cursor travel since the grab.
			_Velocity = NewPosition - OldPosition;
			gameObject.rigidbody.AddForce(_Velocity * _time, ForceMode.Force);
			
	 		if(gameObject.rigidbody.velocity.magnitude >= TopSpeed)
			{
				gameObject.rigidbody.velocity = gameObject.rigidbody.velocity.normalized * TopSpeed;
			}
			// Lerp with a factor of 0 returns its first argument, so drag is set to StopSpeed.
			gameObject.rigidbody.drag = Mathf.Lerp(StopSpeed, 0, 0);
			
		}
		// Only differences above 1 or below -1 mark a swipe, and only exactly 0 clears it. For
		// example, 0.5 leaves Swiping as it was.
		swipeValueX = curScreenPoint.x - OldPosition.x;
		if(swipeValueX > 1)
		{
			Swiping = true;
		}
		
		if(swipeValueX < -1)
		{
			Swiping = true;
		}
		if(swipeValueX == 0)
		{
			Swiping = false;	
		}
		
	}
	void ClampScroll()
	{
		if(gameObject.transform.localPosition.x < LeftPosition)
		{
			Debug.Log ("You're out of line Left");
			gameObject.transform.localPosition = new Vector3(LeftPosition, transform.localPosition.y, transform.localPosition.z);
		}
		if(gameObject.transform.localPosition.x > RightPosition)
		{
			Debug.Log ("You're out of line Right");
			gameObject.transform.localPosition = new Vector3(RightPosition, transform.localPosition.y, transform.localPosition.z);
		}
	}
	void Update()
	{
		if(!IndexButton) { return; }
		if(!IndexButton.GetComponent<IndexButton>()) { return; }
		
		
		Scroll.transform.localPosition = new Vector3(transform.localPosition.x, LockYAxis.y, transform.localPosition.z);
		Active = IndexButton.GetComponent<IndexButton>().Active;
		// Clamping runs before this frame's drag, so a drag past either bound is pulled back on
		// the next Update.
		ClampScroll();
		if(Active)
		{
			if(Input.GetKey(KeyCode.Mouse0))
			{
				Swipe();
				// This is set after Swipe, so on the first held frame startSwiping still sees
				// MouseDown false and records the grab.
				MouseDown = true;
			}
			else
			{
				MouseDown = false;
			}
		}
	}
	public IEnumerator CenterPage(int SelectPage)
	{
		
		yield return null;
	}

	public IEnumerator SetLeftPage(float Clamp)
	{
		LeftPosition = Clamp;
		yield return null;
	}
}
