/*
 * Scrolls the comic vertically by mouse drag and scroll wheel, moving CamHolder, and turns a
 * release or Space into a move to the next waypoint. Update does nothing while the input handler
 * is moving or locked, while the pointer is over a UI object, or while an iTween on this object
 * runs. Each frame ends with WaypointCheck, which sets a lower bound 3.5 above the current
 * waypoint. Clamp then keeps this object's local y between that bound and TopClampPosition.y and
 * sets WaypointLock when y sits exactly on the bound.
 */
using UnityEngine;

public class NewPageSwipe : MonoBehaviour 
{
 


	private bool MouseDown;
	public bool Swiping;
	private bool MenuActive;
	
	private 
		Vector3 
			OldPosition, 
			NewPosition,
			screenPoint,
			curScreenPoint,
			offset;
	
	public 
		float 
			TopSpeed,
			StopSpeed;
	
	Vector3 _Velocity;
	public float _time;
	
	private float swipeValueY;
	
	public Camera Cam;
	public GameObject CamHolder;
	private GameObject ComicInputHandler;
	
	private ComicWaypoint CurrentWaypoint;
	public ComicWaypoint newLockPoint;
	
	private Vector2 WaypointClamp;
	public Vector2 TopClampPosition;
	
	public bool WaypointLock;
	
	private GameObject Menu;
	
	

	public bool IsSwiping;
	public Vector3 startedSwipePoint = Vector3.zero;

	void Awake()
	{
		Menu = GameObject.FindGameObjectWithTag("Menu");
		CamHolder.rigidbody.inertiaTensor = new Vector3(1,1,1);
		
	}
	
	// Use this for initialization
	void Start () 
	{
		ComicInputHandler = GameObject.Find ("Comic Input Handler");
		
	}
	
	// Update is called once per frame
	void Update () 
	{


		MenuActive = Menu.GetComponent<MenuAnimationControl>().MenuActive;

		if(NewComicInputHandler.Instance.IsMoving)
			return;
		if(NewComicInputHandler.Instance.IsMovementLocked)
			return;
		if( UICamera.hoveredObject != null )
			return;
		iTween cPanCamTween = GetComponent<iTween>();
		// While an iTween runs, any swipe is dropped; a zero startedSwipePoint means no press is
		// being tracked.
		if( cPanCamTween != null ) {

			IsSwiping = false;
			startedSwipePoint = Vector3.zero;
			return;
		}
		
		if(IsSwiping)
		{
			if(Input.GetMouseButtonUp(0))
			{
				IsSwiping = false;
			}
			else
			{
				// Only the vertical gap between the press point and the pointer counts. Each frame
				// CamHolder moves by the gap times deltaTime, and the press point moves 95% of the
				// way to the pointer, so the drag eases off. Example: a 100 pixel gap leaves a 5
				// pixel gap for the next frame.
				Vector3 MouseDirection = startedSwipePoint - Input.mousePosition;
				MouseDirection.x = MouseDirection.z = 0;

				CamHolder.transform.position += MouseDirection * Time.deltaTime;
				startedSwipePoint -= MouseDirection * 0.95f;
			}
		}
		// A release ends the swipe above and then runs the release check below in the same frame.
		if(!IsSwiping)
		{
			// Space advances only while the mouse button is up and the view rests on the waypoint
			// bound.
			if(Input.GetMouseButton(0)== false && Input.GetKeyDown(KeyCode.Space) && WaypointLock == true)
			{
				NewComicInputHandler.Instance.MoveToNext( null );
			}
			
			if (!Input.GetMouseButtonDown(0) && Input.GetAxis("Mouse ScrollWheel") > 0.0f ) // back
			{
				// A wheel step moves CamHolder at 25 units per second for that frame, and 95% of
				// that offset is taken from startedSwipePoint, as in a drag.
				Vector3 scrollvalueOUT = Vector3.up * 25.0f;
				scrollvalueOUT.x  = scrollvalueOUT.z = 0;
				CamHolder.transform.position += scrollvalueOUT * Time.deltaTime;
				startedSwipePoint -= scrollvalueOUT * 0.95f; 
				
			}
			
			if (!Input.GetMouseButtonDown(0) && Input.GetAxis("Mouse ScrollWheel") < 0.0f ) // forward
			{
				Vector3 scrollvalueIn = Vector3.down * 25.0f;
				scrollvalueIn.x  = scrollvalueIn.z = 0;
				CamHolder.transform.position += scrollvalueIn * Time.deltaTime;
				startedSwipePoint -= scrollvalueIn * 0.95f;
				
			}
			
			// A swipe starts only once a held press has moved more than 10 pixels from where it
			// began.
			if(Input.GetMouseButtonDown(0) && !NewComicInputHandler.Instance.IsMovementLocked)
			{
				startedSwipePoint = Input.mousePosition;
			}
			else if(Input.GetMouseButton (0) && 
			        !NewComicInputHandler.Instance.IsMovementLocked && 
			        startedSwipePoint != Vector3.zero &&
			        Vector3.Distance(startedSwipePoint,Input.mousePosition) > 10.0f)
			{
				Debug.Log ("Started Swipe");
				IsSwiping = true;
			}
			
			// On release the press point is cleared. Unless the menu is active, a view resting on
			// the bound advances to the next waypoint; otherwise this object tweens over 2 seconds
			// to y = WaypointClamp.y.
			if(Input.GetMouseButtonUp( 0 ) && !NewComicInputHandler.Instance.IsMovementLocked && startedSwipePoint !=  Vector3.zero)
			{
				startedSwipePoint = Vector3.zero;
				if(!MenuActive)
				{
					if(WaypointLock == true)
					{
						
						Debug.Log ("Moving to new");
						
						NewComicInputHandler.Instance.MoveToNext( null );
					}
					
					else
					{		
						Debug.Log ("Moving to latest");
						iTween.MoveTo(gameObject, new Vector3(transform.position.x,WaypointClamp.y,transform.position.z),2);
						
					}
				}
			}
		}
		// WaypointCheck runs first, so Clamp uses the waypoint reached by a move started elsewhere.
		WaypointCheck();
		Clamp ();
	}
	/// <summary>
	/// Reads CurrentWaypoint from the object found by name in Start and sets the bound 3.5 above
	/// that waypoint's local position.
	/// </summary>
	public void WaypointCheck()
	{
		CurrentWaypoint = ComicInputHandler.GetComponent<NewComicInputHandler>().CurrentWaypoint;
		
		if (newLockPoint == CurrentWaypoint)
		{
			WaypointClamp = new Vector2(newLockPoint.transform.localPosition.x+3.5f, newLockPoint.transform.localPosition.y+3.5f);
		}
		
		else
		{
			WaypointClamp = new Vector2(CurrentWaypoint.transform.localPosition.x+3.5f, CurrentWaypoint.transform.localPosition.y+3.5f);
		}
		
	}
	
	public void Clamp()
	{
		
		// The top limit is applied first, so if TopClampPosition.y is below WaypointClamp.y, the
		// lower bound wins.
		if(gameObject.transform.localPosition.y > TopClampPosition.y)
		{
			gameObject.transform.localPosition = new Vector3(transform.localPosition.x ,TopClampPosition.y,transform.localPosition.z);
		}
		
		
		if(gameObject.transform.localPosition.y < WaypointClamp.y)
		{
			gameObject.transform.localPosition = new Vector3(transform.localPosition.x ,WaypointClamp.y,transform.localPosition.z);
			
		}
		
		// Exact equality holds right after the lower clamp sets y; a view resting above the bound
		// leaves WaypointLock false.
		if (gameObject.transform.localPosition.y == WaypointClamp.y)
		{
			WaypointLock = true;
		}
		
		else
		{
			WaypointLock = false;
		}
	}
}
