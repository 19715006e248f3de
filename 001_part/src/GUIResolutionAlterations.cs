/*
 * On Start, adjusts this object's GUITexture pixel inset using the flags of the ScreenResolution
 * found on the "GUI" object. Retina is checked first: a screen reported as both Retina and iPad
 * only gets the Retina doubling. On iPad the inset position is replaced by ipadPosition, cut to
 * whole pixels, and the size is doubled only when resizeForIpad is set.
 */
using UnityEngine;

//Only used to reposition/resize guis based around retina/ipad/iphone displays
public class GUIResolutionAlterations : MonoBehaviour
{
    public Vector2 ipadPosition;
    public Vector2 ipadSize;
    public bool resizeForIpad;
    ScreenResolution screenResolution;
    
	void Start ()
    {
        screenResolution = GameObject.Find("GUI").GetComponent<ScreenResolution>();
        if (screenResolution.IsRetina())
        {
            Rect newPixelRect = guiTexture.pixelInset;
            // Retina doubles the position and the size, so an inset of (10, 20, 64, 32) becomes
            // (20, 40, 128, 64).
            newPixelRect.x *= 2.0f;
            newPixelRect.y *= 2.0f;
            newPixelRect.width *= 2.0f;
            newPixelRect.height *= 2.0f;
            guiTexture.pixelInset = newPixelRect;
        }
        else if (screenResolution.IsIpad())
        {
            Rect newPixelRect = guiTexture.pixelInset;
            // The (int) cast drops the fractions, so 12.7 becomes 12.
            newPixelRect.x = (int)ipadPosition.x;
            newPixelRect.y = (int)ipadPosition.y;
            if (resizeForIpad)
            {
                newPixelRect.width *= 2.0f;
                newPixelRect.height *= 2.0f;
            }
            guiTexture.pixelInset = newPixelRect;
        }
	}
    
	void Update ()
    {
	}
}
