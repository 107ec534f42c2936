/*
 * Spawns a coloured text label from a prefab under this object at a given local position, sized as
 * a multiple of the base text scale.
 */
using UnityEngine;

public class DamageNumbers : MonoBehaviour {
	public GameObject damageNumber;
	public Vector3 textSize = new Vector3(0.1325077f, 0.1562556f, 1f);
	
	public void NewDamageNumber(string message, Vector3 viewportPosition, float messageSize, Color myColor) {
		
		
		GameObject tempText = Instantiate(damageNumber) as GameObject;
		tempText.transform.parent = transform;
		
		tempText.transform.localPosition = viewportPosition;
		tempText.transform.localRotation = Quaternion.identity;
		// messageSize scales the base size, so a value of 2 draws the text twice as large.
		tempText.transform.localScale = textSize * messageSize; 
		
		tempText.GetComponent<UILabel>().text = message;
		tempText.GetComponent<UILabel>().color = myColor;
	}
}
