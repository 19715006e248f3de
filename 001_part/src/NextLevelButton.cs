/*
 * On selection, broadcasts "Next Level" and then calls SelectOn.
 */
using UnityEngine;

public class NextLevelButton : MenuButton 
{
	protected override void Selected()
	{
		Messenger.Broadcast("Next Level");
        SelectOn();
	}
}
