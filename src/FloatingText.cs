/*
 * Moves its object straight up at floatSpeed units per second for floatTime seconds, then destroys
 * it. The defaults move it about one unit over one second.
 */
using UnityEngine;
using System.Collections;

public class FloatingText : MonoBehaviour {
	
	public float floatSpeed = 1f;
	public float floatTime = 1f;
	
	void Start() 
	{
		StartCoroutine(FloatLoop());
	}
	
	private IEnumerator FloatLoop() 
	{
		float t = 0f;
		
		while(t < floatTime) 
		{
			transform.position = transform.position + (Vector3.up * floatSpeed * Time.deltaTime);
			t += Time.deltaTime;
			yield return null;
		}
		
		Destroy(gameObject);
	}
}
