/*
 * Holds two colours and a speed set in the editor; Start and Update do nothing.
 */
using UnityEngine;

public class setHoverColor : MonoBehaviour {
	
	public Color hovercolor = new Color (0.6f, 1.0f, 0.2f, 1.0f);
	public Color FromColor = new Color (0.6f, 1.0f, 0.2f, 1.0f);
	public float hoverAlphaSpeed; 
	
	void Start () {

	}
	
	void Update () {

	}
}
