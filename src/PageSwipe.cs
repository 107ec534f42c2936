/*
 * Turns a held mouse press on an object tagged Pages into one page move per press, unless the
 * IndexButton is Active. Each held frame raycasts from Cam up to 1000 units. On a Pages hit, the
 * press point is recorded once, and later frames compare the pointer with it, checking up, down,
 * right and left in that order. Active marks that a direction was handled.
 */
using UnityEngine;

public class PageSwipe : MonoBehaviour 
{
	public float Speed = 2;
	public float SpeedTouch = 2;
	public Vector3 position;
	public Vector3 OldPosition;
	public Vector3 ClickPosition;
	public Vector3 screenPoint;
	public Vector3 NewPosition;
	public Vector3 offset;
	public Vector3 curScreenPoint;
	public Vector3 startPos;
	public float AnimationSpeed;
	public float VerticalSpeed;
	public bool MouseDown;
	public bool Swiping;
	public bool Active;
	public bool Updated;
	
	public Camera Cam;
	public GameObject IndexButton;
	public bool IndexActive;
	// Use this for initialization
	void Start () 
	{
	}
	
	void Update () 
	{ 
		if(this.IndexButton != null)
		{
			IndexActive = this.IndexButton.GetComponent<IndexButton>().Active;
		}
		// MouseDown still holds the previous frame's value here, so Active and Updated reset only
		// after a frame with the button up.
		if(!IndexActive)
		{
			if (!MouseDown)
			{
				Active = false;
				Updated = false;
			}
			if (Input.GetKey(KeyCode.Mouse0)) 
			{
				Swipe();
				MouseDown = true;
			}
			else
			{	
				MouseDown = false;
			}
			
		}
	}
	
	private void Swipe(){
		if (true) {
			RaycastHit hit = new RaycastHit();
			Ray ray = Cam.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast (ray, out hit, 1000))
			{	
				Debug.DrawRay (ray.origin, ray.direction * 1000, Color.green, 10f);
				if(hit.collider.gameObject.tag == "Pages"){		
					startSwiping(); 
				}else{		
				}			
			}
		}
	}
	private void startSwiping(){
		if (!Active)
		{
			// On the first held frame MouseDown is still false, so the press point is recorded no
			// earlier than the next frame.
			if(!MouseDown)
			{
				Vector3 MouseDirection = Vector3.zero; 
			}
			
			else if(MouseDown)
			{
				if(!Updated)
				{
					ClickPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
					Updated = true;	
				}
				
				Vector3 MouseDirection = Vector3.zero; 
				
				
				if(Input.GetKey(KeyCode.Mouse0))
				{
					MouseDirection = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
				}
				
				else
				{
					MouseDirection = Input.mousePosition; 
				}
				
				NewPosition = MouseDirection;
				
				// The Mouse Y axis sets the speed, which the first touch's vertical delta replaces
				// when touches exist.
				VerticalSpeed = (Speed * Input.GetAxis("Mouse Y"));
				
				if(Input.touchCount > 0)
				{
					VerticalSpeed = (Speed * Input.touches[0].deltaPosition.y);
				}
				
				// Vertical movement takes priority, and horizontal movement is checked only when y
				// is unchanged. Screen y grows upward, so dragging up goes back a page and
				// dragging down goes forward.
				if (ClickPosition.y < NewPosition.y)
				{
					if (!Active)
					{
						Active = true;
						
						Debug.Log("Swipe UP!");
						
						PageBackward();
						
					}
				}
				
				
				else if (ClickPosition.y > NewPosition.y)
				{	
					if (!Active)
					{
						Active = true;
						
						Debug.Log("Swipe Down!");
						
						PageForward();
					}
				}
				
				else if (ClickPosition.x < NewPosition.x)
				{	
					if (!Active)
					{
						Active = true;
						
						Debug.Log("SwipeRight");
						
						PageRight();
						
					}
				} 
				
				else if (ClickPosition.x > NewPosition.x)
				{	
					if (!Active)
					{
						Active = true;
						
						Debug.Log("SwipeLeft");
						
						PageLeft();
						
					}
				}
			}
			
		}
		
		
		
	}
	
	
	public void PageForward()
	{	
		
		NewComicInputHandler.Instance.MoveToNext( Mathf.Abs( VerticalSpeed * 5.0f ) );
		
		NewComicInputHandler.Instance.MoveToNext( Mathf.Abs( VerticalSpeed * 10.0f ) );
		
	}
	
	public void PageBackward()
	{
		NewComicInputHandler.Instance.MoveToPrevious();
	}
	
	public void PageLeft()
	{
		
	}
	
	public void PageRight()
	{
		
	}
	
	
	
}
