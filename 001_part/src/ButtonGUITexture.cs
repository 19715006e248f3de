/*
 * Button shown as a GUITexture that swaps images with its state. At start it stores the texture it
 * was given as the released image, and it shows enabledTexture while pressed. Touches are tested
 * against the GUITexture's screen rectangle. Mouse presses update the image at once instead of
 * waiting for the next frame.
 */
using UnityEngine;

public class ButtonGUITexture : Button
{
    public Texture2D enabledTexture;
    private Texture2D disabledTexture;
    public bool is3D = false;
	
	protected override void CustomStart()
    {
        // The texture assigned in the scene becomes the released image that ChangeTexture
        // restores.
        disabledTexture = (Texture2D)guiTexture.texture;
    }

    protected override void CustomUpdate()
    {
        base.CustomUpdate();

        // This runs after the base update, which set lastButtonState from the previous frame, so a
        // change made by touch input in this frame shows up as a mismatch.
        ChangeTexture();
    }

    private bool UseTouchscreenInput()
    {
        return false;
    }
	
	protected override void GetTouchscreenInput ()
    {
		bool isHit = false;
        // Go through tap list
        for (int i=0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.touches[i];
            // Began, Moved and Stationary touches count as held, so a finger kept on the texture
            // keeps the button pressed.
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began) ||
                Input.GetTouch(i).phase.Equals(TouchPhase.Moved) ||
                Input.GetTouch(i).phase.Equals(TouchPhase.Stationary))
            {
                // HitTest checks the touch's screen position against the GUITexture's on-screen
                // rectangle.
                if (guiTexture.HitTest(touch.position))
                {
					isHit = true;
                }
            }
        }
		// The state is rewritten each frame, so lifting every finger off the texture releases the
		// button.
		if (isHit)
        {
			buttonState = true;
		}
        else
        {
			buttonState = false;
		}
	}
    
    protected override void MouseUp()
    {
        base.MouseUp();
        // The base MouseUp sets buttonState to false while lastButtonState still holds true, so
        // ChangeTexture sees the change and restores the released image right away.
        ChangeTexture();
    }
   
    protected override void MouseDown()
    {
        base.MouseDown();
        // Same reasoning as MouseUp: lastButtonState is still false, so the pressed image shows in
        // the same event.
        ChangeTexture();
    }
    
    public override void TurnOffButton()
    {
    }
    
    public override void TurnOnButton()
    {
        guiTexture.enabled = true;
    }
    
    private void ChangeTexture()
	{
        if (buttonState != lastButtonState)
        {
            if(buttonState)
            { // Pressed
                guiTexture.texture = enabledTexture;
            }
            else
            {
                guiTexture.texture = disabledTexture;
            }
        }
    }
}
