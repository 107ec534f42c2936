/*
 * Drives the pop-up game menu by playing clips on one Animation component and tracking state in
 * MenuActive, PoppedUp and the Status, Equip and Inventory flags. Update polls the comic input
 * handler until the player reaches ActivateMenuPoint, then reveals the menu button once. Each
 * panel coroutine opens the menu with its panel, closes the menu if that panel is already open, or
 * swaps from the open panel to it. Opening the menu locks comic movement and closing it unlocks
 * movement; closing also clears shownCharacter on all three screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuAnimationControl : InstancedMonoBehaviour<MenuAnimationControl> {
	
	private GameObject ComicInputHandler;
	private ComicWaypoint currentWaypoint;
	public ComicWaypoint ActivateMenuPoint;
	private bool menuButtonShown = false;
	public CharacterMenuSelect initCharacter;
	public bool MenuActive;
	public bool Delay;
	public float DelayTime;
	public bool Status;
	public bool Equip;
	public bool Inventory;
	public bool Index;
	public bool PoppedUp;
	bool Checking;
	
	EquipScreen equipScreen;
	InventoryScreen inventoryScreen;
	StatusScreen statusScreen;

    private bool canBeOpened = true;
    /// <summary>
    /// Setting false hides and disables the pop-up collider and, if the buttons are up, starts
    /// PopUp to fold them away and close any open panel.
    /// </summary>
    public bool CanBeOpened
    {
        get { return canBeOpened; }
        set 
        { 
            canBeOpened = value;
            transform.FindChild("MenuButton/PopUpCollider").renderer.enabled = canBeOpened;
            transform.FindChild("MenuButton/PopUpCollider").collider.enabled = canBeOpened;

            if (!canBeOpened && PoppedUp) StartCoroutine(PopUp());
        }
    }
	
	/// <summary>
	/// The screens are cached here from child objects, and the panel coroutines call them, so those
	/// coroutines depend on Start having run.
	/// </summary>
	void Start()
	{
		ComicInputHandler = GameObject.Find("Comic Input Handler");
		statusScreen = GetComponentInChildren<StatusScreen>();
		inventoryScreen = GetComponentInChildren<InventoryScreen>();
		equipScreen = GetComponentInChildren<EquipScreen>();
	}
	
	void Update()
	{
		// After the menu button has been triggered once, the waypoint is no longer polled.
		if(menuButtonShown == false)
		{
			currentWaypoint = ComicInputHandler.GetComponent<NewComicInputHandler>().CurrentWaypoint;
			if(currentWaypoint == ActivateMenuPoint)
			{
				StartCoroutine(MenuButtonDown());
				menuButtonShown = true;
			}
		}
	}
	
	public IEnumerator StatusScreenAppear()
	{
		if(!MenuActive)
		{
			
			statusScreen.Init();
			MenuAppear();
			// Played reversed from its end, the clip brings the panel in; the same clip played
			// forward takes it out.
			animation["SelectStatus"].speed = -1.0f;
			animation["SelectStatus"].time = animation["SelectStatus"].length;
			animation["SelectStatus"].layer = 1;
			animation.Play("SelectStatus");
			MenuActive = true;
			Status = true;				
		}
		else if (MenuActive)
		{
			// Pressing the button of the panel that is already open closes the whole menu.
			if(Status)
			{
				MenuDisappear();
				animation["SelectStatus"].speed = 1.0f;
				animation["SelectStatus"].layer = 2;
				animation.Play("SelectStatus");
				MenuActive = false;
				Status = false;
				// Clearing shownCharacter on every screen makes InventoryScreen.Init clear its
				// chosen item the next time the menu opens.
				statusScreen.shownCharacter=string.Empty;
				equipScreen.shownCharacter=string.Empty;
				inventoryScreen.shownCharacter=string.Empty;
			}
			else if (!Status)
			{
				// With another panel open, this screen is re-initialised and the open panel is
				// swapped for this one; if no other flag is set, only Init runs.
				statusScreen.Init();
				if(Equip)
				{
					EquipDissapear();
					StatusAppear();
				}
				else if(Inventory)
				{
					InventoryDissapear();
					StatusAppear();
				}
			}
		}
		yield return null;
	}
	/// <summary>
	/// Follows the same open, close or swap logic as the status panel, using the equip clip and the
	/// Equip flag.
	/// </summary>
	public IEnumerator EquipScreenAppear()
	{
		if(!MenuActive)
		{
			
			equipScreen.Init();
			MenuAppear();
			animation["SelectEquip"].speed = -1.0f;
			animation["SelectEquip"].time = animation["SelectEquip"].length;
			animation["SelectEquip"].layer = 3;
			animation.Play("SelectEquip");
			MenuActive = true;
			Equip = true;				
		}
		else if (MenuActive)
		{
			if(Equip)
			{
				MenuDisappear();
				animation["SelectEquip"].speed = 1.0f;
				animation["SelectEquip"].layer = 4;
				animation.Play("SelectEquip");
				MenuActive = false;
				Equip = false;
				statusScreen.shownCharacter=string.Empty;
				equipScreen.shownCharacter=string.Empty;
				inventoryScreen.shownCharacter=string.Empty;
			}
			else if (!Equip)
			{
				equipScreen.Init();
				if(Status)
				{
					StatusDissapear();
					EquipAppear();
				}
				else if(Inventory)
				{
					InventoryDissapear();
					EquipAppear();
				}
			}
		}
		yield return null;
	}
	/// <summary>
	/// Follows the same open, close or swap logic as the status panel, using the inventory clip and
	/// the Inventory flag.
	/// </summary>
	public IEnumerator InventoryScreenAppear()
	{
		if(!MenuActive)
		{
			inventoryScreen.Init();
			MenuAppear();
			animation["SelectInventory"].speed = -1.0f;
			animation["SelectInventory"].time = animation["SelectInventory"].length;
			animation["SelectInventory"].layer = 5;
			animation.Play("SelectInventory");
			MenuActive = true;
			Inventory = true;				
		}
		else if (MenuActive)
		{
			if(Inventory)
			{
				MenuDisappear();
				animation["SelectInventory"].speed = 1.0f;
				animation["SelectInventory"].layer = 6;
				animation.Play("SelectInventory");
				MenuActive = false;
				Inventory = false;	
				statusScreen.shownCharacter=string.Empty;
				equipScreen.shownCharacter=string.Empty;
				inventoryScreen.shownCharacter=string.Empty;
			}
			else if (!Inventory)
			{
				inventoryScreen.Init();
				if(Status)
				{
					StatusDissapear();
					InventoryAppear();
				}
				else if(Equip)
				{
					EquipDissapear();
					InventoryAppear();
				}
			}
		}
		yield return null;
	}
	
	/// <summary>
	/// Selects a default character first if none has been chosen, then toggles the menu buttons
	/// when no panel is open; with a panel open, it folds the buttons down and closes both the menu
	/// and that panel.
	/// </summary>
	public IEnumerator PopUp()
	{
		if(CharacterMenuSelect.currentButton == null)
		{
			initCharacter.ActivateMe();
		}
		// MenuActive is not changed in this first block, so only one of the two blocks runs per
		// call.
		if(!MenuActive)
		{
			if(!PoppedUp)
			{
				animation["ButtonsPopUp"].speed = 1.0f;
				animation["ButtonsPopUp"].layer = 7;
				animation.Play("ButtonsPopUp");
				PoppedUp = true;
			}
			else if (PoppedUp)
			{
				animation["ButtonsPopUp"].speed = -1.0f;
				animation["ButtonsPopUp"].time = animation["ButtonsPopUp"].length;
				animation["ButtonsPopUp"].layer = 8;
				animation.Play("ButtonsPopUp");
				PoppedUp = false;
			}
		}
		if(MenuActive)
		{
			MenuDisappear();
			animation["ButtonsPopUp"].speed = -1.0f;
			animation["ButtonsPopUp"].time = animation["ButtonsPopUp"].length;
			animation["ButtonsPopUp"].layer = 20;
			animation.Play("ButtonsPopUp");
			PoppedUp = false;
			if(Status)	{	StatusDissapear(); }
			else if (Inventory)	{ InventoryDissapear(); }
			else if (Equip)	{ EquipDissapear(); }
			statusScreen.shownCharacter=string.Empty;
			equipScreen.shownCharacter=string.Empty;
			inventoryScreen.shownCharacter=string.Empty;
		}
		yield return null;
	}
	
	/// <summary>
	/// Plays the background and character entry clips forward and locks comic movement;
	/// MenuDisappear reverses both clips and unlocks movement, so each open should be paired with a
	/// close.
	/// </summary>
	public void MenuAppear()
	{
		animation["EnterBackGround"].speed = 1.0f;
		animation["EnterBackGround"].layer = 9;
		animation.Play("EnterBackGround");
		animation["EnterCharacters"].speed = 1.0f;
		animation["EnterCharacters"].layer = 10;
		animation.Play("EnterCharacters");
		MenuActive = true;
		
		NewComicInputHandler.Instance.LockMovement();
	}
	public void MenuDisappear()
	{	
		animation["EnterBackGround"].speed = -1.0f;
		animation["EnterBackGround"].time = animation["EnterBackGround"].length;
		animation["EnterBackGround"].layer = 11;
		animation.Play("EnterBackGround");
		animation["EnterCharacters"].time = animation["EnterCharacters"].length;
		animation["EnterCharacters"].speed = -1.0f;
		animation["EnterCharacters"].layer = 12;
		animation.Play("EnterCharacters");
		MenuActive = false;
		
		NewComicInputHandler.Instance.UnlockMovement();
	}
	/// <summary>
	/// These single-panel helpers only animate and set their flag; MenuActive and movement locking
	/// are left to their callers.
	/// </summary>
	public void StatusDissapear()
	{
		animation["SelectStatus"].speed = 1.0f;
		animation["SelectStatus"].layer = 13;
		animation.Play("SelectStatus");
		Status = false;
	}
	public void EquipDissapear()
	{
		animation["SelectEquip"].speed = 1.0f;
		animation["SelectEquip"].layer = 14;
		animation.Play("SelectEquip");
		Equip = false;
	}
	public void InventoryDissapear()
	{
		animation["SelectInventory"].speed = 1.0f;
		animation["SelectInventory"].layer = 15;
		animation.Play("SelectInventory");
		Inventory = false;
	}
	public void StatusAppear()
	{
		animation["SelectStatus"].speed = -1.0f;
		animation["SelectStatus"].time = animation["SelectStatus"].length;
		animation["SelectStatus"].layer = 16;
		animation.Play("SelectStatus");
		Status = true;
	}
	public void InventoryAppear()
	{
		animation["SelectInventory"].speed = -1.0f;
		animation["SelectInventory"].time = animation["SelectInventory"].length;
		animation["SelectInventory"].layer = 17;
		animation.Play("SelectInventory");
		Inventory = true;
	}
	public void EquipAppear()
	{
		animation["SelectEquip"].speed = -1.0f;
		animation["SelectEquip"].time = animation["SelectEquip"].length;
		animation["SelectEquip"].layer = 18;
		animation.Play("SelectEquip");	
		Equip = true;
	}
	public IEnumerator CloseMenu()
	{
		if(!Checking)
		{
			Checking = true;
			// Collapses the buttons after 25 seconds if no panel was opened and they are still up.
			// Checking keeps overlapping timers from stacking.
			yield return new WaitForSeconds(25f);
			if(!MenuActive && PoppedUp)
			{
				StartCoroutine(PopUp());	
			}
			Checking = false;
		}
		yield return null;
	}
	/// <summary>
	/// Waits one second after the activation waypoint is reached, then plays the clip that brings
	/// the menu button in.
	/// </summary>
	public IEnumerator MenuButtonDown()
	{
		yield return new WaitForSeconds(1f);
		animation["PopButtonAppears"].speed = 1.0f;
		animation.Play("PopButtonAppears");
		yield return null;
	}
}
