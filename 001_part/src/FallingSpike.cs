/*
 * Spike hazard that drops once the player passes through its trigger and removes itself after
 * falling below y = -5. On its first Update it registers itself with a "Add Dynamic Object"
 * broadcast. Each frame it builds its VectorObject line when it comes on screen and clears it when
 * it leaves, so off-screen spikes keep no line. Reset puts it back at its starting position, ready
 * to fall again.
 */
using UnityEngine;

public class FallingSpike : MonoBehaviour
{
    public float fallSpeed;
    public AudioClip fallAudio;
    private bool canFall = false;
    private VectorObject vectorObject;
    private bool firstFrame = true;
    private bool wasOnScreenLastFrame = false;
    private Vector3 initialPosition;
	
	void Start ()
    {
        vectorObject = gameObject.GetComponent<VectorObject>();
        // The start position is saved so that Reset can put the spike back after it has fallen.
        initialPosition = transform.position;
    }
    
    void Awake ()
    {
        
    }
    
    void OnDisable ()
    {
        // When the object is deactivated the fall stops, so a reactivated spike waits for the
        // player trigger again.
        canFall = false;
    }
	
	void Update ()
    {
        // Broadcasting in the first Update instead of Start sends the object to listeners once per
        // instance; the flag is never set back.
        if (firstFrame)
        {
            Messenger<GameObject>.Broadcast("Add Dynamic Object", gameObject);
            firstFrame = false;
        }
    
	    if (canFall)
        {
            // Translate moves along the object's own y axis by default, so fallSpeed is in units
            // per second and its sign sets the direction. For example, -4 moves the spike 4 units
            // down each second.
            transform.Translate(0, fallSpeed * Time.deltaTime, 0);
        }
        if (transform.position.y < -5.0f)
        {
            vectorObject.ClearLine();
            // Deactivating the object also triggers OnDisable, which clears canFall.
            gameObject.SetActiveRecursively(false);
        }
        
        //Build and clear the line based upon whether or not it is onscreen and if it was onscreen last frame
        bool isOnScreen = Camera.main.IsOnScreenExpanded(transform.position, 0.1f);
        // The line is rebuilt or cleared only when visibility changes between frames, not every
        // frame.
        if (wasOnScreenLastFrame)
        {
            if (!isOnScreen)
            {
                vectorObject.ClearLine();
            }
        }
        else if (isOnScreen)
        {
            vectorObject.RebuildLine();
            vectorObject.UpdateLine();
        }
        wasOnScreenLastFrame = isOnScreen;
	}
    
    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.CompareTag("player trigger")) // hit player
        {
            canFall = true;
            audio.volume = 0.7f;
            audio.PlayOneShot(fallAudio);
            // Once the spike starts moving, the line update frequency is set to 1 so the drawn
            // line keeps up with it.
            vectorObject.updateFrequency = 1;
        }
    }
    
    private void Reset()
    {
        gameObject.SetActiveRecursively(true);
        // Reactivating first and then resetting the position and flag lets the spike fall again
        // from where it began.
        transform.position = initialPosition;
        canFall = false;
        vectorObject.RebuildLine();
    }
}
