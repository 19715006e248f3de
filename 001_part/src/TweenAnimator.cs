/*
 * Moves its object through a list of frames with iTween, and each move's completion callback sends
 * that frame's messages and starts the next move. Frame 0 is the resting pose at the start
 * position: playback begins at frame 1, and when looping returns to frame 0 before continuing.
 */
using UnityEngine;

public class TweenAnimator : MonoBehaviour {
	
	[System.Serializable]
	public class Frame {
		public GameObject target;
		public bool useTarget = true;
		public Vector3 positionDelta;
		public float moveTime = 1f;
		public string easetype = "linear";
		
		public bool localMessage;
		public bool globalMessage;
		public bool targetMessage;
		public string message;
	}
	
	public bool playOnStart;
	public bool loop;
	public bool deltaBasedOnOrigin;
	
	public Frame[] frames;
	private int currentFrame;
	
	private Vector3 originPosition;
	
	private void Start() {
		originPosition = transform.position;
		
		if(playOnStart) {
			Play();	
		}
	}
	
	private void Play() {
		MoveToFrame(1);
	}
	
	private void MoveToFrame(int theIndex) {
		// Past the last frame, looping wraps to 0 and otherwise stops. With 3 frames, looping
		// plays 1, 2, 0, 1 and onward.
		if(theIndex > frames.Length-1) {
			if(loop) {
				theIndex = 0;
			} else {
				return;	
			}
		} else if(theIndex < 0) {
			return;	
		}
		
		currentFrame = theIndex;
		Frame frame = frames[theIndex];
		
		Vector3 position;
		
		if(frame.useTarget) {
			position = frame.target.transform.position;
		} else if(deltaBasedOnOrigin) {
			position = originPosition + frame.positionDelta;
		} else {
			position = transform.position + frame.positionDelta;	
		}
		
		// Frame 0 always returns to the start position, whatever its target or delta.
		if(currentFrame == 0) {
			position = originPosition;	
		}
		
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", frame.moveTime, "easetype", frame.easetype, "oncomplete", "FrameFinished", "oncompleteparams", currentFrame));
	}
	
	/// <summary>
	/// iTween calls this with the index passed as oncompleteparams.
	/// </summary>
	private void FrameFinished(int theIndex) {
		Frame frame = frames[theIndex];
		
		if(frame.localMessage) {
			gameObject.BroadcastMessage(frame.message, SendMessageOptions.DontRequireReceiver);
		}
		if(frame.globalMessage) {
			Messenger.Broadcast(frame.message);
		}
		if(frame.targetMessage) {
			frame.target.BroadcastMessage(frame.message, SendMessageOptions.DontRequireReceiver);
		}
		
		MoveToFrame(theIndex+1);
	}
	
}
