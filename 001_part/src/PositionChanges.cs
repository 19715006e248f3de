/*
 * On Start, moves this object to ipadPosition in local space when the ScreenResolution found on
 * the "Screen Resolution" object reports an iPad. It also applies iPadScale when useScale is set.
 * On other screens the transform is left unchanged.
 */
using UnityEngine;

//Class that changes a gameobjects position based upon resolution
public class PositionChanges : MonoBehaviour
{
    public Vector3 iPadScale = Vector3.one;
    public Vector3 ipadPosition;
    public bool useScale = false;
    private ScreenResolution screenResolution;
    
	private void Start ()
    {
        // This looks up a differently named object from the "GUI" lookup in
        // GUIResolutionAlterations, so both objects must exist in the scene.
        screenResolution = GameObject.Find("Screen Resolution").GetComponent<ScreenResolution>();
        if (screenResolution.IsIpad())
        {
            transform.localPosition = ipadPosition;
            if (useScale)
            {
                transform.localScale = iPadScale;
            }
        }
    }
    
	private void Update ()
    {
		
	}
}
