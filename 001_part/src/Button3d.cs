/*
 * Button that reads touches by raycasting. Each frame, the touch path casts a ray from uiCamera
 * through each active touch and counts a hit when the collider belongs to any Button3d with the
 * same id. The pressed state drives which of the two child objects is shown: enabledObject while
 * pressed and disabledObject while released. TurnOffButton hides both and stops the touch checks.
 */
using UnityEngine;

public class Button3d : Button
{
    public int id;
    protected bool buttonIsOn = true;
    public GameObject enabledObject;
    public GameObject disabledObject;
    public Camera uiCamera;
	
	protected override void CustomStart()
    {
        // At start only the released look is wanted, so the pressed visual is hidden.
        enabledObject.active = false;
    }

    protected override void CustomUpdate()
    {
        base.CustomUpdate();

        // ChangeTexture runs after the base update so it can compare the state just read against
        // the state copied from last frame.
        ChangeTexture();
    }
	
	protected override void GetTouchscreenInput ()
    {
		bool isHit = false;
		// When the button has been turned off, isHit stays false, so the button reads as released
		// no matter where touches land.
		if (buttonIsOn)
        {
		    // Go through tap list
		    for (int i=0; i < Input.touchCount; ++i)
            {
		        // Began, Moved and Stationary all count as held, so a finger resting or sliding on
		        // the button keeps it pressed. Ended and Canceled do not.
		        if (Input.GetTouch(i).phase.Equals(TouchPhase.Began) ||
					Input.GetTouch(i).phase.Equals(TouchPhase.Moved) ||
					Input.GetTouch(i).phase.Equals(TouchPhase.Stationary))
                {
			        Ray ray = uiCamera.ScreenPointToRay(Input.touches[i].position);
					RaycastHit hit;

			        if(Physics.Raycast(ray, out hit, 10000))
                    {
						Button3d button = hit.transform.gameObject.GetComponent<Button3d>();
						// The match is by id and not by reference, so several objects that share
						// an id act as one button.
						if (button && button.id == id)
						{
							isHit = true;
						}
			        }
		        }
		    }
		}
		// buttonState is overwritten every frame, so the button releases on the first frame that
		// has no matching touch.
		if (isHit)
        {
			buttonState = true;
		}
        else
        {
			buttonState = false;
		}
	}
    
    public override void TurnOffButton()
    {
        disabledObject.active = false;
        enabledObject.active = false; 
        // This flag gates GetTouchscreenInput, which keeps the hidden button from reacting to
        // touches.
        buttonIsOn = false;
    }
    
    public override void TurnOnButton()
    {
    }
    
    private void ChangeTexture()
	{
        // The active flags are only touched on a state change, not every frame.
        if (buttonState != lastButtonState)
        {
            if(buttonState)
            { // Pressed
                if(!enabledObject.active)
                {
                    enabledObject.active = true;
                }
                if(disabledObject.active)
                {
                    disabledObject.active = false;
                }
            }
            else
            {
                if(enabledObject.active)
                {
                    enabledObject.active = false;
                }
                if(!disabledObject.active)
                {
                    disabledObject.active = true;
                }
            }
        }
    }
}
