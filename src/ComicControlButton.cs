/*
 * Forward or backward paging button. A click asks the NewComicInputHandler on InputHandler for the
 * next or previous waypoint, unless the button is Disabled or movement is locked.
 */
using UnityEngine;
public class ComicControlButton : MonoBehaviour {
	
	public int Page;
	public GameObject InputHandler;
	public GameObject ComicCamera;
    private bool Swiping = false;
    private bool WaypointLock = false;
    public bool Active; 
    private NewPageSwipe SwipingScript;
    public GameObject[] Buttons;
	public static ComicControlButton[] btns = new ComicControlButton[2];
	public enum ControlType { FORWARD, BACKWARDS };
	public ControlType Type;
	public bool Disabled;
	
	void Awake()
	{
		// There is one static slot per ControlType, so a second button of the same type replaces
		// the first. Backward buttons start Disabled.
		btns[(int)Type] = this;
		if(Type == ControlType.BACKWARDS)
		{
			Disabled = true;
		}
	}
	void Start () {
		
	}
	void Update () {
	}
	void OnClick()
	{
		NewComicInputHandler handler = InputHandler.GetComponent<NewComicInputHandler>();
		if(Disabled || handler.IsMovementLocked)
			return;
		if(Type == ControlType.FORWARD)
			handler.MoveToNext();
		else
			handler.MoveToPrevious();
	}
	public void EnableDisable(bool enable)
	{
		gameObject.SetActive(enable);
	}
}
