/*
 * Plays frame-by-frame line animations, where each frame is a TextAsset decoded into points. Start
 * builds the line from the default animation's first frame. Play picks an animation by name and
 * restarts it, and Update advances frames on a timer and redraws while the line is shown.
 * ClearLine and DontShowLine destroy the line, and RebuildLine recreates it from the default first
 * frame.
 */
using UnityEngine;

public class VectorAnimation : MonoBehaviour
{
	
	[System.Serializable]
	public class Animation
	{
		public string name;
		public bool loop = false;
		public float framesPerSecond = 6.0f;
		public TextAsset[] frames;
	}

	public float lineWidth;
	public Material lineMaterial;
	public int defaultAnimation;

	public bool playOnStart = false;
	public bool blankOnStart = true;
	public bool constantNumberOfPoints = false;

	public Animation[] animations;

	bool animationIsOn = false;
	int currentAnimation;

	int currentFrame;
	bool loop;
	float timeUntilNextFrame;
	float currentFPS = 6.0f;

	VectorLine line;

	bool showLine = true;
	ScreenResolution screenResolution;

	// Use this for initialization
	void Start ()
	{
		screenResolution = GameObject.Find ("Screen Resolution").GetComponent<ScreenResolution>();		
		if (screenResolution.IsIphone ()) {	
			// Lines are halved in width when ScreenResolution reports an iPhone; RebuildLine later
			// reuses this already halved width.
			lineWidth = lineWidth * 0.5f;
		}

		// Get first frame
		TextAsset textAsset = animations [defaultAnimation].frames [0];

		Vector3[] newLinePoints = Vector.BytesToVector3Array (textAsset.bytes);

		// Create the VectorLine.

		if (lineMaterial) {
			line = new VectorLine ("durrr", newLinePoints, lineMaterial, lineWidth);
		} else {
			line = new VectorLine ("durrr", newLinePoints, null, lineWidth);
		}

		animationIsOn = playOnStart;

		currentAnimation = defaultAnimation;
		currentFrame = 0;
		currentFPS = animations [defaultAnimation].framesPerSecond;
		loop = animations [defaultAnimation].loop;

		// The frame interval is the reciprocal of the rate: at the default 6 frames per second,
		// each frame lasts about 0.167 seconds.
		timeUntilNextFrame = 1.0f / currentFPS;

		if (blankOnStart) {
			// The line stays hidden until Play sets showLine, but frames still advance in the
			// background if playOnStart is set.
			showLine = false;
		} else {
			Vector.DrawLine3D( line, transform );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (animationIsOn) {
			timeUntilNextFrame -= Time.deltaTime;
			if (timeUntilNextFrame <= 0.0f) {
				// The leftover time is reset rather than carried over, so a long delay between
				// Updates advances at most one frame.
				timeUntilNextFrame = 1.0f / currentFPS;
				int nextFrame = currentFrame + 1;

				if (nextFrame < animations [currentAnimation].frames.Length) {	// If there are more frames
					SetFrame (currentAnimation, nextFrame);
				} else {	// If you're on the last frame
					
					if (loop) {	// Replay animation
						nextFrame = 0;
						SetFrame (currentAnimation, nextFrame);
					} else {	// Don't replay, remove animation
						// A finished non-looping animation keeps its last frame's points, and
						// those are still drawn while showLine is set.
						animationIsOn = false;
					}
				}
			}
		}
		if (showLine) {
			Vector.DrawLine3D (line, transform);
		}
	}

	public void Play (string theAnimationName)
	{
		showLine = true;

		for (int i = 0; i < animations.Length; i++) {
			Animation animation = animations [i];
			// Names are compared exactly. An unknown name leaves the current animation unchanged
			// but still makes the line visible.
			if (animation.name == theAnimationName) {
				animationIsOn = true;
				currentAnimation = i;
				currentFrame = 0;
				currentFPS = animation.framesPerSecond;
				loop = animation.loop;
				
				timeUntilNextFrame = 1.0f / currentFPS;
				
				SetFrame (i, 0);
				return;
			}
		}
	}

	void SetFrame (int theAnimation, int theFrame)
	{
		TextAsset textAsset = animations [theAnimation].frames [theFrame];
		Vector3[] lineData = Vector.BytesToVector3Array (textAsset.bytes);

		if (!constantNumberOfPoints) {
			// Resize is skipped when constantNumberOfPoints promises that every frame has the same
			// point count.
			line.Resize (lineData);
		}

		line.points3 = lineData;

		currentFrame = theFrame;
	}

	public void DontShowLine ()
	{
		showLine = false;
		// After this the line is gone and the animation stops, so Play will need RebuildLine first.
		animationIsOn = false;
		Vector.DestroyLine (ref line);
	}

	public void ClearLine ()
	{
		Vector.DestroyLine (ref line);
	}

	public void RebuildLine ()
	{
		TextAsset textAsset = animations [defaultAnimation].frames [0];
		
		Vector3[] newLinePoints = Vector.BytesToVector3Array (textAsset.bytes);
		
		// Create the VectorLine.
		
		if (lineMaterial) {
			line = new VectorLine ("durrr", newLinePoints, lineMaterial, lineWidth);
		} else {
			line = new VectorLine ("durrr", newLinePoints, null, lineWidth);
		}
	}

}
