/*
 * Switches equipment tabs through a static activeTab that every tab shares: activating one hides
 * the previous tab's content and lowers it by 0.2, then shows and raises this one.
 */
using UnityEngine;

public class EquipTab : MonoBehaviour {
	public static EquipTab activeTab;
	public GameObject myTab;

	void OnClick()
	{
		ActivateMe();
	}
	
	public void ActivateMe()
	{
		// Reactivating the active tab does nothing, so the 0.2 raise is not applied twice.
		if(activeTab != this)
		{
			if(activeTab != null)
			{
				activeTab.myTab.SetActive(false);
				activeTab.transform.localPosition -= Vector3.up*0.2f;
			}
			myTab.SetActive(true);
			transform.localPosition += Vector3.up*0.2f;
		    activeTab = this;
		}
	}
}
