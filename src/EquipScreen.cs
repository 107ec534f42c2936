/*
 * Refreshes the equip screen and, when no tab has been activated yet, opens the initial tab so
 * that a tab is shown.
 */
using UnityEngine;

public class EquipScreen : MenuScreen {
	
	public UILabel equipmentDescription;
	public EquipTab initialTab;
	
	public override void ChangeGUI()
	{
		base.ChangeGUI();
		if(EquipTab.activeTab == null)
		{
			initialTab.ActivateMe();
		}
	}
}
