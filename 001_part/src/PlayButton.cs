/*
 * Menu button that, when selected, broadcasts "Play" and then shows its own selected state.
 */
using UnityEngine;

public class PlayButton : MenuButton
{
    protected override void Selected()
    {
        Messenger.Broadcast("Play");
        SelectOn();
    }
}
