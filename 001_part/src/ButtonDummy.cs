/*
 * Button that never reports a press: each frame it forces both state flags to false, and its mouse
 * handlers are emptied so clicks do nothing.
 */
using UnityEngine;

public class ButtonDummy : Button
{
    protected override void CustomUpdate()
    {
        buttonState = false;
        lastButtonState = false;
    }
    
    protected override void MouseDown()
    {
    }
    
    protected override void MouseUp()
    {
    }
}
