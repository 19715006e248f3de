/*
 * Base on-screen button. It keeps the current and previous pressed state and sends a "TouchDown"
 * message to its own GameObject on the frame a press begins. Mouse clicks on the object's collider
 * set the state through MouseDown and MouseUp. Subclasses can poll touches instead by overriding
 * UseTouchscreenInput and GetTouchscreenInput, and can react to state changes in CustomUpdate.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public bool buttonState = false;
    public bool lastButtonState = false;
    
    private void Start()
    {
        CustomStart();
    }

    protected virtual void CustomStart()
    {
    }
    
    /// <summary>
    /// Clearing both flags on enable stops a press held while the object was disabled from carrying
    /// over.
    /// </summary>
    private void OnEnable()
    {
        buttonState = false;
        lastButtonState = false;
    }
    
    private void Update()
    {
        CustomUpdate();
    }

    protected virtual void CustomUpdate()
    {
        // The previous state is copied before new input is read, so the edge check below compares
        // this frame's input against last frame's.
        lastButtonState = buttonState;

        if (UseTouchscreenInput())
        {
            GetTouchscreenInput();
        }
		
		// This fires only on a false-to-true change, so holding a press sends "TouchDown" once,
		// not every frame.
		if (buttonState && !lastButtonState)
		{
			gameObject.SendMessage("TouchDown", SendMessageOptions.DontRequireReceiver);
		}
    }

    /// <summary>
    /// The base returns false, so the base CustomUpdate skips GetTouchscreenInput unless a subclass
    /// overrides this.
    /// </summary>
    protected virtual bool UseTouchscreenInput()
    {
        return false;
    }

    protected virtual void GetTouchscreenInput()
    {
    }
    
    public virtual bool Pressed()
    {
        return buttonState;
    }
    
    private void OnMouseDown()
    {
        MouseDown();
    }

    private void OnMouseUp()
    {
        MouseUp();
    }
    
    public virtual void TurnOffButton()
    {
    }
    
    public virtual void TurnOnButton()
    {
    }
    
    protected virtual void MouseUp()
    {
        buttonState = false;
    }
   
    /// <summary>
    /// MouseDown sends "TouchDown" itself. On the next CustomUpdate, lastButtonState is copied from
    /// true, so the edge check there does not send it a second time for the same press.
    /// </summary>
    protected virtual void MouseDown()
    {
        buttonState = true;
		
		if (!lastButtonState)
		{
			gameObject.SendMessage("TouchDown", SendMessageOptions.DontRequireReceiver);
		}
    }
    
    public virtual bool HitTest(Vector2 theTouchPoint)
    {
        return false;
    }
}
