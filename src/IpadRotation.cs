using UnityEngine;

/// <summary>
/// Only exact Portrait and LandscapeLeft update the flags; other orientations keep the last values.
/// </summary>
public class IpadRotation : MonoBehaviour 
{
	public bool LandScape;
	public bool Portrait;
	

	// Use this for initialization
	void Start () 
	{

		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if (Screen.orientation == ScreenOrientation.Portrait)
		{
			LandScape = false;
			Portrait = true;
		}
		
		else if (Screen.orientation == ScreenOrientation.LandscapeLeft)
		{

			LandScape = true;
			Portrait = false;
		}


	
	}
}
