/*
 * Screen fades for level start, level end and reset, done by tweening the alpha of fadeSprite with
 * iTween. The first Update fades the sprite from its current alpha to 0 over one second, then
 * hides it. At the same time, a coroutine broadcasts "Level Can Start" after 0.25 s. "Level End"
 * and "Reset" broadcasts fade it to alpha 0.99 over 0.5 s. When that finishes, timeScale is set
 * back to 1 and "Fade Out Finished" or "Reset Fade Finished" is broadcast; a reset then runs the
 * fade-in again.
 */
using UnityEngine;
using System.Collections;

public class ScreenFade : MonoBehaviour
{
    public GameObject fadeSprite;
    private GUITexture fadeTexture;
    private float fadeInTime = 1.0f;
    private float fadeOutTime = 0.5f;
    private float levelStartDelay = 0.25f;
    private bool firstFrame = true;
    
    private void Awake ()
    {
    }
    
    private void Update ()
    {
        // The flag is never set back, so this path runs once per object. Later fade-ins come from
        // ResetFinished calling FirstFrame directly.
        if (firstFrame)
        {
            FirstFrame();
            firstFrame = false;
        }
    }
    
    private void FirstFrame ()
    {
        fadeSprite.active = true;
        // The tween runs on fadeSprite, so "oncompletetarget" is needed to send the callback to
        // this object instead of the sprite.
        iTween.ColorTo(fadeSprite, iTween.Hash("a", 0,
                                               "time", fadeInTime,
                                               "easeType", "linear",
                                               "oncomplete", "FadeInFinished",
                                               "oncompletetarget", gameObject));
        
        // The level-start broadcast runs on its own timer, so the level starts 0.25 s in, while
        // the 1 s fade-in is still going.
        StartCoroutine("StartLevel");
    }
    
    private IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(levelStartDelay);
        Messenger.Broadcast("Level Can Start");
    }
    
    private void OnEnable ()
    {
        // Listeners are added on enable and removed on disable in matching pairs, so a disabled
        // fader does not receive events.
        Messenger.AddListener("Level End", LevelEnd);
        Messenger.AddListener("Reset", Reset);
    }
    
    private void OnDisable ()
    {
        Messenger.RemoveListener("Level End", LevelEnd);
        Messenger.RemoveListener("Reset", Reset);
    }
    
    private void LevelEnd()
    {
        fadeSprite.active = true;
        // "ignoretimescale" lets the fade run even when timeScale has been set to 0, for example
        // while paused.
        iTween.ColorTo(fadeSprite, iTween.Hash("a", 0.99f,
                                               "time", fadeOutTime,
                                               "easeType", "linear",
                                               "ignoretimescale", true,
                                               "oncomplete", "FadeOutFinished",
                                               "oncompletetarget", gameObject));
    }
    
    private void Reset ()
    {
        fadeSprite.active = true;
        iTween.ColorTo(fadeSprite, iTween.Hash("a", 0.99f,
                                               "time", fadeOutTime,
                                               "easeType", "linear",
                                               "ignoretimescale", true,
                                               "oncomplete", "ResetFinished",
                                               "oncompletetarget", gameObject));
    }
    
    private void FadeInFinished ()
    {
        // Hiding the sprite once it is fully transparent takes it out of view until the next fade.
        fadeSprite.active = false;
    }
    
    private void FadeOutFinished ()
    {
        // The time scale is set back before the broadcast, so listeners that react to the fade's
        // end run with normal time.
        Time.timeScale = 1;
        Messenger.Broadcast("Fade Out Finished");
    }
    
    private void ResetFinished ()
    {
        Time.timeScale = 1;
        Messenger.Broadcast("Reset Fade Finished");
        // After a reset, the screen fades back in and "Level Can Start" is broadcast again 0.25 s
        // later.
        FirstFrame();
    }
}
