/*
 * Moves the comic camera between ComicWaypoint objects and tracks the current waypoint and the
 * Page number. MoveToNext and MoveToPrevious follow the waypoints' Next links and send event
 * messages on departure and arrival. They animate the camera along the departing waypoint's
 * AnimationCurve in a coroutine. MoveToPoint by name lerps to a sibling waypoint, and MoveToPoint
 * by page index snaps there at once. Each animated move sets IsMoving and its coroutine clears it
 * on arrival; with the lock count and the dialog system, it forms IsMovementLocked, which other
 * scripts check before handling input.
 */
using UnityEngine;
using System;
using System.Collections;

public class NewComicInputHandler : InstancedMonoBehaviour<NewComicInputHandler> {
	
	public int Page;
	public Camera ComicCamera;
	public ComicWaypoint CurrentWaypoint;
	public bool IsMoving = false;
	
	public int movementLockCount = 0;
	
	/// <summary>
	/// The count is capped at 1, so any number of LockMovement calls is undone by a single
	/// UnlockMovement.
	/// </summary>
	public void LockMovement()
	{
		movementLockCount++;
		if( movementLockCount > 1 )
			movementLockCount = 1;
	}
	
	public void UnlockMovement()
	{
		// Clamping keeps the count at 0 or above, so an extra unlock leaves it at 0.
		movementLockCount--;
		movementLockCount = 
			Mathf.Clamp( 
			movementLockCount, 
			0, 
			10000 );
	}
	
	public bool IsMovementLocked
	{
		get{ return IsMoving || movementLockCount > 0 || DialogSystem.Instance.IsShown; }
	}
	
	
	
	// Use this for initialization
	void Start () {
		// The camera sits 3.5 units above a waypoint, and every move in this class targets that
		// same offset.
		ComicCamera.transform.position = CurrentWaypoint.transform.position + ( Vector3.up * 3.5f );
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	

	/// <summary>
	/// Starts an animated move to CurrentWaypoint.Next and returns true, or returns false while a
	/// move is running. CurrentWaypoint and Page advance at once, before the camera arrives.
	/// </summary>
	public bool MoveToNext(float speed)
	{
		if(IsMoving)
			return false;
		
		IsMoving = true;
		
		EventMessageSystem.
			MessageEventEventCustomEvent.
			Send("Comic:MovingFromWaypoint", CurrentWaypoint);
		
		StartCoroutine(MoveToPoint(CurrentWaypoint.Next, CurrentWaypoint.MovementCurve, null));
		
		CurrentWaypoint = CurrentWaypoint.Next;
		
		Page++;
		
		return true;
		
		
	}
	
	
	/// <summary>
	/// Unlike the float overload, this passes onFinishedMoving to the coroutine, which calls it
	/// after arrival.
	/// </summary>
	public bool MoveToNext(System.Action OnFinishedMoving = null)
	{
		if(IsMoving)
			return false;
		
		IsMoving = true;
		
		EventMessageSystem.
			MessageEventEventCustomEvent.
			Send("Comic:MovingFromWaypoint", CurrentWaypoint);
		
		StartCoroutine(MoveToPoint(CurrentWaypoint.Next, CurrentWaypoint.MovementCurve, OnFinishedMoving));
		
		CurrentWaypoint = CurrentWaypoint.Next;
		
		Page++;
		
		return true;
		
		
	}
	
	public bool MoveToPrevious(System.Action OnFinishedMoving = null)
	{

		if(IsMoving)
			return false;
		
		
		// The previous waypoint is the active sibling whose Next is the current one; Array.Find
		// takes the first match, and with no match nothing moves.
		ComicWaypoint[] points = 
			transform.parent.gameObject.GetComponentsInChildren<ComicWaypoint>(false);
		
		ComicWaypoint point 
			= Array.
				Find<ComicWaypoint>(
					points, 
					(ComicWaypoint x) =>
					{
						return x.Next == CurrentWaypoint;
					});
		
		if( point != null ) {
			
			IsMoving = true;
			
			EventMessageSystem.
				MessageEventEventCustomEvent.
				Send("Comic:MovingBackFromWaypoint", CurrentWaypoint);
			
			StartCoroutine(MoveToPreviousPoint(point, point.MovementCurve, OnFinishedMoving));
			
			CurrentWaypoint = point;
			
		
			
			// Page only decreases while positive, so stepping back from page 0 keeps it at 0.
			if(Page>0)
			{
				Page--;
			}
			
			else if(Page < 0)
			{
				Page = 0;
			}

		}
		
		return true;
		
		
	}
	/// <summary>
	/// Waits 0.2 seconds, then each frame places the camera at start + (end - start) * curve(t)
	/// until t reaches the curve's last key time. Example: with a linear curve from (0,0) to (1,1),
	/// at t = 0.5 the camera is halfway. It then sends the arrival event, clears IsMoving and runs
	/// the callback.
	/// </summary>
	private IEnumerator MoveToPreviousPoint(ComicWaypoint point, AnimationCurve curve, System.Action onFinishedMoving)
	{
		yield return new WaitForSeconds(0.2f);
		
		float time = 0;
		
		Vector3 startPos = ComicCamera.transform.position;
		Vector3 endPos = point.transform.position + Vector3.up * 3.5f;
		
		Vector3 moveDirection = endPos - startPos;
		
		while(true) {
			
			time += Time.deltaTime;
			
			float value = curve.Evaluate(time);
			
			Vector3 pos = startPos + moveDirection * value;
			
			ComicCamera.transform.position = pos;
			
			// The last key's time sets the move's length in seconds, since t accumulates
			// Time.deltaTime.
			if(time >= curve[curve.length - 1].time) {
				
				EventMessageSystem.
					MessageEventEventCustomEvent.
					Send("Comic:ArrivedAtWaypoint", point);
				
				break;
			}
			
			yield return new WaitForEndOfFrame();
			
		}
		
		IsMoving = false;
		
		if(onFinishedMoving != null)
			onFinishedMoving();
		
		yield return null;
	}
	public ComicWaypoint GetCurrentWaypoint()
	{
		return CurrentWaypoint;
	}



	public void MoveToPrevious(float speed)
	{
		Page--;


	}


	
	/// <summary>
	/// FindChild looks among the current waypoint's siblings by name; the move uses the lerp
	/// coroutine at speed 4 with no callback.
	/// </summary>
	public void MoveToPoint( string name )
	{
		if(IsMoving)
			return;
		
		ComicWaypoint point = CurrentWaypoint.transform.parent.FindChild( name ).GetComponent<ComicWaypoint>();
		
		IsMoving = true;
		
		EventMessageSystem.
			MessageEventEventCustomEvent.
				Send("Comic:MovingFromWaypoint", CurrentWaypoint);
		
		StartCoroutine(MoveToPoint(point, 4.0f));
		
		CurrentWaypoint = point;
		
		
		
		
	}
	
	
	/// <summary>
	/// Snaps the camera above the first active sibling whose PageIndex matches. Page is set to
	/// pageIndex even when none matches, leaving the camera and CurrentWaypoint unchanged.
	/// </summary>
	public void MoveToPoint( int pageIndex)
	{

		ComicWaypoint[] points = CurrentWaypoint.transform.parent.GetComponentsInChildren<ComicWaypoint>(false);
		ComicWaypoint point = Array.Find<ComicWaypoint>(
			points, 
			(ComicWaypoint x) =>
			{
			    return x.PageIndex == pageIndex;
			});

		if( point != null )
		{
			Vector3 position = point.transform.position + (Vector3.up * 3.5f);
			ComicCamera.transform.position = position;
			CurrentWaypoint = point;
		}

		Page = pageIndex;
	}
	
	
	
	/// <summary>
	/// Each frame covers the fraction speed * deltaTime of the remaining distance, e.g. speed 4 at
	/// 60 fps closes about 6.7% per frame. The camera therefore slows as it nears and finishes
	/// within 0.01 units.
	/// </summary>
	private IEnumerator MoveToPoint(ComicWaypoint point, float speed)
	{
		yield return new WaitForSeconds(0.2f);
		while(true)
		{
			ComicCamera.transform.position = 
				Vector3.
					Lerp(
						ComicCamera.transform.position, 
						point.transform.position + (Vector3.up * 3.5f), 
						speed * Time.deltaTime);
			
			if( Vector3.Distance(ComicCamera.transform.position, 
			                     point.transform.position + ( Vector3.up * 3.5f )) <= 0.01f )
			{
				
				EventMessageSystem.
					MessageEventEventCustomEvent.
						Send("Comic:ArrivedAtWaypoint", point);
				
				break;
				
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		IsMoving = false;
		yield return null;
	}
	
	private IEnumerator MoveToPoint(ComicWaypoint point, AnimationCurve curve, System.Action onFinishedMoving)
	{
		yield return new WaitForSeconds(0.2f);
		
		float time = 0;
		
		// The start position is read after the 0.2 second delay, so the curve runs from wherever
		// the camera is then.
		Vector3 startPos = ComicCamera.transform.position;
		Vector3 endPos = point.transform.position + Vector3.up * 3.5f;
		
		Vector3 moveDirection = endPos - startPos;
		
		while(true) {
			
			time += Time.deltaTime;
			
			float value = curve.Evaluate(time);
			
			Vector3 pos = startPos + moveDirection * value;
			
			ComicCamera.transform.position = pos;
			
			if(time >= curve[curve.length - 1].time) {
				
				EventMessageSystem.
					MessageEventEventCustomEvent.
						Send("Comic:ArrivedAtWaypoint", point);
				
				break;
			}
			
			yield return new WaitForEndOfFrame();
			
		}
		
		IsMoving = false;
		
		if(onFinishedMoving != null)
			onFinishedMoving();
		
		yield return null;
	}
}
