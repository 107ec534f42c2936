/*
 * Toggles the index Active flag on click and opens menu screens through MenuAnimationControl
 * coroutines. Update copies the menu's flags every frame, so OnClick branches on the values from
 * the latest frame. Update can also force Active back off.
 */
using UnityEngine;

public class IndexButton : MonoBehaviour 
{
	
	public bool Active;
	public bool GameStart;
	public bool MenuActive;
	public bool Status;
	public bool Inventory;
	public bool Equip;
	public bool popUp;
	public GameObject CamCam;
	public GameObject Menu;
	public GameObject[] MoveButtons;
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	}

	public Trigger trigger = Trigger.OnClick;
	
	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			Debug.Log("Click!");
			
			// Outside the menu, a click toggles Active, and switching it off also starts the
			// menu's PopUp coroutine.
			if (!MenuActive)
			{
				if (Active)
				{
					Active = false;
					StartCoroutine(Menu.GetComponent<MenuAnimationControl>().PopUp());
				}
				else if(!Active)
				{
					Active = true;
				}
			}

			else if (MenuActive)
			{
				// With the menu open, only the first set flag in the order Status, Equip,
				// Inventory is handled: its screen coroutine starts, then Active toggles as above.
				// With none set, the click does nothing.
				if (Status)
				{
					StartCoroutine(Menu.GetComponent<MenuAnimationControl>().StatusScreenAppear());
					if  (Active)
					{
						Active = false;
						StartCoroutine(Menu.GetComponent<MenuAnimationControl>().PopUp());
					}
					
					else if(!Active)
					{
						Active = true;
					}
				}
				else if (Equip)
				{
					
					StartCoroutine(Menu.GetComponent<MenuAnimationControl>().EquipScreenAppear());
					if  (Active)
					{
						Active = false;
						StartCoroutine(Menu.GetComponent<MenuAnimationControl>().PopUp());
					}
					
					else if(!Active)
					{
						Active = true;
					}
				}

				else if (Inventory)
				{

					StartCoroutine(Menu.GetComponent<MenuAnimationControl>().InventoryScreenAppear());
					if  (Active)
					{
						Active = false;
						StartCoroutine(Menu.GetComponent<MenuAnimationControl>().PopUp());
					}
					
					else if(!Active)
					{
						Active = true;
					}

				}


			}



		}
	}
	// Use this for initialization
	void Start () 
	{

		
	}
	
	// Update is called once per frame
	void Update () 
	{
		Status = Menu.GetComponent<MenuAnimationControl>().Status;
		Inventory = Menu.GetComponent<MenuAnimationControl>().Inventory;
		Equip = Menu.GetComponent<MenuAnimationControl>().Equip;
		MenuActive = Menu.GetComponent<MenuAnimationControl>().MenuActive;
		popUp = Menu.GetComponent<MenuAnimationControl>().PoppedUp;

		// Active is forced off whenever the menu is active or not popped up, so a click that sets
		// it true only lasts while the menu is popped up and not active.
		if (MenuActive)
		{
			Active = false;
		}

		if(!popUp)
		{
			Active = false;
		}


	}


}
