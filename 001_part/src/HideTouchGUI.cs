using UnityEngine;

//Class used for hiding the gui sprites that help in testing the game through computers
public class HideTouchGUI : MonoBehaviour
{
	/// <summary>
	/// Hides the texture as soon as the scene starts.
	/// </summary>
	private void Start ()
    {
        Hide();
	}
	
    private void Hide ()
    {
        guiTexture.enabled = false;
    }
}
