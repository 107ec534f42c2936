/*
 * Shows the spirit count as text and as a bar whose middle element is stretched in proportion to
 * spirit over the inventory's maximum.
 */
using UnityEngine;

public class SpiritBar : MonoBehaviour 
{
	public GameObject[] spiritFiller;
	public UILabel spiritNr;
	private float maxX;

	private void Start () 
	{
		maxX = spiritFiller[1].transform.localScale.x;

		SetSpiritValue(PlayerInventory.Instance.CurrentSpirit);
	}

    public void SetSpiritValue(int newSpirit)
    {
        spiritNr.text = ""+newSpirit;

	    int maxSpirit = PlayerInventory.Instance.MaxSpirit;

		// Zero or less hides every bar element.
		if(newSpirit <= 0)
		{
			foreach(GameObject i in spiritFiller)
			{
				i.SetActive(false);
			}
			return;
		}

		if(newSpirit >= maxSpirit)
		{
			foreach(GameObject i in spiritFiller)
			{
				i.SetActive(true);
			}

			Vector3 sca = spiritFiller[1].transform.localScale;
			sca.x = maxX;
			spiritFiller[1].transform.localScale = sca;

			return;
		}

		spiritFiller[0].SetActive(true);
		spiritFiller[1].SetActive(true);
		spiritFiller[2].SetActive(false);

		Vector3 scale = spiritFiller[1].transform.localScale;
		// Width scales from the authored full width: 30 of 100 spirit with maxX 2 gives 0.6.
		scale.x = ((float)newSpirit / (float)maxSpirit) * maxX;

		spiritFiller[1].transform.localScale = scale;
    }
}
