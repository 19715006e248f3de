/*
 * Hazard flame that switches on and off in a loop. Start turns it off, waits startDelay, and then
 * two coroutines hand control back and forth: TurnOnFlame waits and calls FlameOn, then starts
 * TurnOffFlame, which waits onTime, calls FlameOff and starts TurnOnFlame with offTime. Switching
 * on shows the inner and outer vector animations, enables the damage collider and plays the sound
 * if the flame is near the screen. Update also plays it when a lit flame scrolls into view.
 */
using UnityEngine;
using System.Collections;

public class Flame : MonoBehaviour
{
    public AudioClip flameAudio;
    public GameObject inner;
    public GameObject outer;
    public GameObject collider;
    public float onTime = 1.0f;
    public float offTime = 1.0f;
    public float startDelay = 0.0f;
    private VectorAnimation innerAnimation;
    private VectorAnimation outerAnimation;
    private bool flameIsOn = false;
    private bool isOnScreen = false;
    
	void Start ()
    {
        innerAnimation = inner.GetComponent<VectorAnimation>();
	    outerAnimation = outer.GetComponent<VectorAnimation>();
        FlameOff();
        // Only one coroutine exists at a time in this cycle, because each one starts the next just
        // before it ends. Unity stops coroutines when the GameObject is deactivated, and Start
        // does not run again, so the cycle does not restart by itself after that.
        StartCoroutine(TurnOnFlame(startDelay));
    }
    
    void Update ()
    {
        //Make the flame sound when it goes on screen
        bool onScreen = Camera.main.IsOnScreenExpanded(transform.position, 0.25f);
        // The sound plays only on the frame the flame enters the 0.25-expanded view while lit, not
        // every frame it stays visible.
        if (flameIsOn && !isOnScreen && onScreen)
        {
            audio.PlayOneShot(flameAudio);
        }
        
        isOnScreen = onScreen;
    }
    
    private IEnumerator TurnOnFlame (float theDelay)
    {
        yield return new WaitForSeconds(theDelay);
        FlameOn();
        StartCoroutine(TurnOffFlame(onTime));
    }
    
    private IEnumerator TurnOffFlame (float theDelay)
    {
        yield return new WaitForSeconds(theDelay);
        FlameOff();
        StartCoroutine(TurnOnFlame(offTime));
    }
    
    private void FlameOff ()
    {
        flameIsOn = false;
        audio.Stop();
        // Lines are cleared before the objects are deactivated.
        innerAnimation.ClearLine();
        outerAnimation.ClearLine();
        
        inner.active = false;
        outer.active = false;
        // Deactivating the collider object is what makes the flame harmless while it is off.
        collider.active = false;
    }
    
    private void FlameOn ()
    {
        flameIsOn = true;
        // The volume is set here before the clip can play, both from this method and from Update.
        audio.volume = 0.25f;
        if (Camera.main.IsOnScreenExpanded(transform.position, 0.25f))
        {
            audio.PlayOneShot(flameAudio);
        }
        
        inner.active = true;
        outer.active = true;
        collider.active = true;
        // Lines are rebuilt after the objects are active again, so the animations draw in their
        // shown state.
        innerAnimation.RebuildLine();
        outerAnimation.RebuildLine();
    }
}
