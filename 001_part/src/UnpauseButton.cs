using UnityEngine;

/// <summary>
/// When selected, logs a running count of selections and broadcasts "Unpause".
/// </summary>
public class UnpauseButton : MenuButton
{
    int count = 0;
    
	
    protected override void Selected ()
    {
        count++;
        Debug.Log(count);
        Messenger.Broadcast("Unpause");
    }
}
