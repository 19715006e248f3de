/*
 * On selection, broadcasts "Pause", which MenuNavigator turns into isPaused.
 */
using UnityEngine;

public class PauseButton : MenuButton 
{
	protected override void Selected()
	{
		Messenger.Broadcast("Pause");
	}
}
