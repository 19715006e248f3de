/*
 * Restart button: when selected, it resets the checkpoint to 0 and the leftover level time to 0.
 * It then broadcasts either "Reset" or "Reload" depending on useReset, and finally "Clear
 * Destroyed Items".
 */
using UnityEngine;

public class ReloadButton : MenuButton
{
    public bool useReset = false;
    
    protected override void Selected ()
    {
        Messenger<int>.Broadcast("Checkpoint", 0);
        Messenger<float>.Broadcast("Leftover Level Time", 0.0f);
        
        if (useReset)
        {
            Messenger.Broadcast("Reset");
        }
        else
        {
            Messenger.Broadcast("Reload");
        }
        
        Messenger.Broadcast("Clear Destroyed Items");
    }
}
