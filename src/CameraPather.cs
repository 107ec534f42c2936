using UnityEngine;

public class CameraPather : MonoBehaviour 
{
    public int Index;
    public bool Enabled;

    /// <summary>
    /// The flag set here lasts only until the next Update clears it.
    /// </summary>
    public void MovePath()
    {
        this.Enabled = true;
    }

	// Update is called once per frame
	void Update ()
    {
        if (Enabled)
        {
            Enabled = false;
        }
	}
}
