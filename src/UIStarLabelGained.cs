/*
 * Draws a stat value plus a gain using three sprite layers per star. The old value goes on Stars
 * and old plus gained on StarsGained. Each star reached by the total gets a star_empty background.
 * The star math matches the base SetValue, and StarsGained and StarBackgrounds need at least as
 * many entries as Stars.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStarLabelGained : UIStarLabel
{
	public List<UISprite> StarBackgrounds;
	public List<UISprite> StarsGained;

	public void SetValue(int value, int gained)
	{
		for (int i = 0; i < Stars.Count; i++)
		{
			Stars[i].spriteName = "empty";
			StarsGained[i].spriteName = "empty";
			StarBackgrounds[i].spriteName = "empty";
		}
		// Both are clamped so value + gained stays within the star capacity.
		value = Mathf.Clamp(value, 0, Stars.Count * 5);
		// E.g. three stars, value 12, gained 5: the capacity of 15 cuts gained to 3, so Stars end
		// at star_2 on the third star and StarsGained at star_5.
		gained = Mathf.Clamp(gained, 0, Stars.Count * 5 - value);

		//old
		for (int i = 0; i < (value); i++)
		{
			int starIndex = Mathf.FloorToInt(i / 5f);
			int starValue = i - (starIndex * 5) + 1;
			Stars[starIndex].spriteName = "star_" + starValue;
		}
		//new
		for (int i = 0; i < (value + gained); i++)
		{
			int starIndex = Mathf.FloorToInt(i / 5f);
			int starValue = i - (starIndex * 5) + 1;

			StarsGained[starIndex].spriteName = "star_" + starValue;
		}
		// Backgrounds are set only on stars reached by the total; the rest stay empty.
		for (int i = 0; i < (value + gained); i++)
		{
			int starIndex = Mathf.FloorToInt(i / 5f);
			StarBackgrounds[starIndex].spriteName = "star_empty";
		}
	}
}
