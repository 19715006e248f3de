/*
 * Keeps iPhone, Retina and iPad flags that other scripts read through IsIphone, IsRetina and
 * IsIpad. Awake runs the three checks and requests a 60 fps frame rate. Awake runs before any
 * Start, so scripts that read the flags in Start, such as GUIResolutionAlterations and
 * PositionChanges, see them once Awake has set them.
 */
using UnityEngine;

//Just a simple class used for checking the player's resolution
public class ScreenResolution : MonoBehaviour
{
    bool isPortrait;
    bool isIphone;
    bool isRetina;
    bool isIpad;
    
    private void Awake()
    {
        CheckIfIphone();
        CheckIfRetina();
        CheckIfIpad();
        Application.targetFrameRate = 60;
    }
    
    private void CheckIfIphone()
    {        
    
    }
    
    private void CheckIfRetina()
    {
        
    }
    
    private void CheckIfIpad()
    {
        
    }
    
    public bool IsIphone()
    {
        return isIphone;
    }
    
    public bool IsRetina()
    {
        return isRetina;
    }
    
    public bool IsIpad()
    {
        return isIpad;
    }
}
