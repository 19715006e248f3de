/*
 * Broadcasts "Home" when selected; MenuDirector then loads its home scene.
 */
using UnityEngine;

public class HomeButton : MenuButton
{
	protected override void Selected() {
		Messenger.Broadcast("Home");
	}
	
}
