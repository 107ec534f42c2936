/*
 * Routes a click to the menu controller on the object tagged Menu, but only while enabled with
 * trigger OnClick. The first set flag, checked in the order Status, Equip, Inventory and PoppedUp,
 * picks which coroutine starts.
 */
using UnityEngine;

public class MenuAppearButton : MonoBehaviour {
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public bool Active;
	public bool Inventory;
	public bool Equip;
	public bool Status;
	public bool PoppedUp;
	public GameObject Menu;
	public Trigger trigger;
	// Use this for initialization
	void Start () {
		Menu = GameObject.FindGameObjectWithTag("Menu");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick () {
		if(enabled && trigger == Trigger.OnClick)
		{
			Debug.Log("Click!");
			if(Status)
			{
				// The coroutine is started on this button, so it stops if this object is disabled
				// or destroyed before the coroutine ends.
				StartCoroutine(Menu.GetComponent<MenuAnimationControl>().StatusScreenAppear());
			}
			else if(Equip)
			{
				StartCoroutine(Menu.GetComponent<MenuAnimationControl>().EquipScreenAppear());
			}
			else if(Inventory)
			{
				StartCoroutine(Menu.GetComponent<MenuAnimationControl>().InventoryScreenAppear());
			}
			else if(PoppedUp)
			{
				StartCoroutine(Menu.GetComponent<MenuAnimationControl>().PopUp());
			}
		}
	}
}
