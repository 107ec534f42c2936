using UnityEngine;

/// <summary>
/// Holds only the two fields below and does nothing per frame.
/// </summary>
public class IssueWheelScript : MonoBehaviour 
{
	public int Page;
	public int CurrentAnim;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
