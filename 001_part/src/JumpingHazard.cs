/*
 * Hazard that moves back and forth between two targets forever, driven by iTween completion
 * callbacks. Start moves it to target2 with ease-out. On completion it moves to target1 with
 * ease-in. That completion calls FinishedJump, which starts the Jump coroutine: it waits jumpDelay
 * seconds and sends it to target2 again. The collision handlers only write a log line.
 */
using UnityEngine;
using System.Collections;

public class JumpingHazard : MonoBehaviour
{
    public Transform target1;
    public Transform target2;
    public float moveTime = 0.5f;
    public float jumpDelay = 1.0f;
	
	void Start ()
    {
        MoveToSecondTarget();
	}
	
	void Update ()
    {
        PlatformUpdate();
	}
    
    private void PlatformUpdate ()
    {
    
    }
    
    /// <summary>
    /// Started by name, so StopCoroutine("Jump") could cancel a pending jump.
    /// </summary>
    private IEnumerator Jump ()
    {
        yield return new WaitForSeconds(jumpDelay);
        MoveToSecondTarget();
    }
    
    private void FinishedJump()
    {
        StartCoroutine("Jump");
    }
    
    private void MoveToFirstTarget ()
    {
        // iTween sends "oncomplete" as a message to this GameObject, which is why private methods
        // named in strings can act as callbacks. Renaming them breaks the loop without any compile
        // error.
        iTween.MoveTo(gameObject, iTween.Hash("position", target1.position, "time", moveTime,
                                                    "oncomplete", "FinishedJump",
                                                    "easetype", "easeinquad")
                                                    );
    }
    
    private void MoveToSecondTarget ()
    {
        // The target positions are read when each tween starts, so moving a target affects the
        // next leg, not the one already running.
        iTween.MoveTo(gameObject, iTween.Hash("position", target2.position, "time", moveTime,
                                                    "oncomplete", "MoveToFirstTarget",
                                                    "easetype", "easeoutquad")
                                                    );
    }
    
    private void OnControllerColliderHit (ControllerColliderHit hit)
    {
        Debug.Log("platform hit");
    }
    
    private void OnCollisionEnter ()
    {
        Debug.Log("platform hit");
    }
}
