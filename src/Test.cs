/*
 * Logs a fixed message when clicked; Start and Update are empty.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	
	private void Start () {
		
	}
	
	
	private void Update() {
	}
	
	
	private void OnClick () {
		Debug.Log("Hey");
	}
}
