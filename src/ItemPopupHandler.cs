using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Item popup handler creates an animated popup window, displaying information for when a new item is collected.
/// </summary>
public class ItemPopupHandler : InstancedMonoBehaviour<ItemPopupHandler> {
	/// <summary>
	/// Label used to display the name of the item
	/// </summary>
	public UILabel Label;
	/// <summary>
	/// Root game object of the popup
	/// </summary>
	public GameObject Popup;

	/// <summary>
	/// Display the popup (when the item is collected)
	/// </summary>
	/// <param name="itemName">The name of the item</param>
	public void Display(string itemName) {
		DisplayText("Found item:[FFFF00]" + itemName, 1f);
	}

    /// <summary>
    /// Display the popup with the given text
    /// </summary>
    /// <param name="text">The text to display</param>
    public void PureDisplay(string text, float displayDuration = 2f) {
        DisplayText(text, displayDuration);
    }
    
    /// <summary>
    /// Each call starts another coroutine; overlapping calls both move the same transform.
    /// </summary>
    private void DisplayText(string text, float displayDuration) {
        Label.text = text; 
        StartCoroutine(MovePopup(displayDuration));
    }

	/// <summary>
	/// Coroutine to animate the popup window up and down.
	/// </summary>
	/// <returns>The popup.</returns>
	IEnumerator MovePopup(float displayDuration) {
		float percent = 0;
		while (true) {
			yield return new WaitForEndOfFrame();
			// Approaches 1 asymptotically, so it snaps at 0.99 to let the loop end.
			percent = Mathf.Lerp(percent, 1f, Time.deltaTime * 8);
			if (percent > 0.99f) {
				percent = 1;
			}
			transform.localPosition = Vector3.up * percent;

			// Exact comparison works only because of the snap above.
			if (percent == 1) {
				break;
			}
		}

		yield return new WaitForSeconds(displayDuration);

		while (true) {
			yield return new WaitForEndOfFrame();
			// Linear descent: from 1 it takes about a third of a second.
			percent -= 3 * Time.deltaTime;
			percent = Mathf.Clamp(percent, 0, 1);
			transform.localPosition = Vector3.up * percent;

			if (percent == 0) {
				break;
			}
		}
	}
}
