using UnityEngine;

/// <summary>
/// Builds a single row of four buttons (refresh, home, audio, back) and re-highlights the back
/// button each time the menu is shown again.
/// </summary>
public class PauseMenu : MenuGrid
{
    public GameObject refreshButton;
    public GameObject homeButton;
    public GameObject audioButton;
    public GameObject backButton;
    private int numberOfEnables = 0;
    private bool buttonsHaveBeenCreated = false;
	
	protected override void CustomStart ()
    {
        numberOfButtons = 4;
        rows = 1;
        columns = 4;
        width = 220.0f;
        CreateGrid();
    }
    
    private void OnEnable()
    {
        // The first enable happens before CustomStart has built the grid, so only later enables
        // reset the highlight.
        numberOfEnables++;
        if (numberOfEnables <= 1)
        {
            return;
        }
        Reset();
    }
    
    private void OnDisable()
    {
        
    }
    
    private void Reset()
    {
        // Reset can run before CreateGrid, when buttons[3] would not exist yet.
        if (buttonsHaveBeenCreated)
        {
            // Index 3 is the back button, because CreateGrid adds the buttons in the order
            // refresh, home, audio, back.
            Messenger<GameObject>.Broadcast("Set Menu Target", buttons[3]);
            buttons[3].SendMessage("Highlight");
        }
    }
    
    protected override void CreateGrid()
    {
        for (int i=0; i < numberOfButtons; ++i)
        {
            GameObject button;
            // The loop index picks the prefab, so the order here fixes each button's index and
            // grid slot.
            if (i == 0)
            {
                button = Instantiate(refreshButton) as GameObject;
            }
            else if (i == 1)
            {
                 button = Instantiate(homeButton) as GameObject;
            }
            else if (i == 2)
            {
                button = Instantiate(audioButton) as GameObject;
            }
            else
            {
                button = Instantiate(backButton) as GameObject;
            }
            
            Vector3 newButtonPosition = Vector3.zero;
            // Column is i mod columns and row is i div columns, flipped so that row 0 is drawn at
            // the top.
            newButtonPosition.x = i % columns;
            newButtonPosition.y = (i - i % columns) / columns;
            newButtonPosition.y = rows - newButtonPosition.y - 1;
            // With width 220 and 4 columns the spacing is 220 / 3, about 73.3, so x runs 0, 73.3,
            // 146.7, 220 before centring.
            newButtonPosition.x *= width / (columns - 1);
            // With rows == 1 this divides by zero; the result is thrown away below, where y is set
            // to 0.
            newButtonPosition.y *= height / (rows - 1);
            
            //Offset our position
            newButtonPosition.x = newButtonPosition.x - width * 0.5f + xOffset;
            newButtonPosition.y = newButtonPosition.y - height * 0.5f + yOffset;
            
            //We check if we only have one row, in this case the y position is zero
            if (rows == 1)
            {
                newButtonPosition.y = 0.0f;
            }
            
            //We check if we only have one column, in this case the x position is zero
            if (columns == 1)
            {
                newButtonPosition.x = 0.0f;
            }
            
            button.transform.parent = gameObject.transform;
            button.transform.localPosition = newButtonPosition;

            //We set the index of our new button.
            button.SendMessage("SetIndex", i, SendMessageOptions.DontRequireReceiver);

            //We set the director of our new button.
            button.SendMessage("SetDirector", gameObject, SendMessageOptions.DontRequireReceiver);
            
            //We set the ID of our new button.
            button.SendMessage("SetDirectorID", id, SendMessageOptions.DontRequireReceiver);
            
            //We add our button to our buttons list.
            buttons.Add(button);
        }
        // The flag lets Reset index into buttons safely from here on.
        buttonsHaveBeenCreated = true;
        SetUpMenuRelationships();
    }
    
    public void TurnOffIndicators()
    {
        foreach (GameObject button in buttons)
        {
            button.SendMessage("SelectOff");
            button.SendMessage("HighlightOff");
        }
    }
}
