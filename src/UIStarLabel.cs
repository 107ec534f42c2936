/*
 * Draws a number as star sprites at five points per star, filling whole stars before a partial
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStarLabel : MonoBehaviour
{
	public List<UISprite> Stars;

	public virtual void SetValue(int value)
	{
		for (int i = 0; i < Stars.Count; i++) {
			Stars[i].spriteName = "empty";
		}

		//Value can be at most five per star
		value = Mathf.Clamp(value, 0, Stars.Count * 5);

		for (int i = 0; i < value; i++) {
			int starIndex = Mathf.FloorToInt(i / 5f);
			// E.g. value 7 with three stars: star 0 gets star_5, star 1 gets star_2, and star 2
			// stays empty.
			int starValue = i - (starIndex * 5) + 1;
			Stars[starIndex].spriteName = "star_" + starValue;
		}
	}
}
