/*
 * Clicking this object's collider loads the scene named by level.
 */
using UnityEngine;

public class ScreencapMenu : MonoBehaviour
{
    public string level;
    
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
    
    void OnMouseDown ()
    {
        Application.LoadLevel(level);
    }
}
