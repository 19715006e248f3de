/*
 * Builds several copies of one line, each on its own child object with its own offset, scale,
 * width and color, and shows and hides them on staggered timers. BuildFrames derives each frame's
 * values cumulatively. Play starts a show coroutine for each frame, plus a clear coroutine where
 * useClear is set, and the last frame can restart Play. ClearLine destroys every line and sets a
 * flag that the coroutines check first.
 */
using UnityEngine;
using System.Collections;

public class VectorOffsetAnimation : MonoBehaviour {

	[System.Serializable]
	public class Frame {
		public float time;
		public float lineWidth;
		public Vector3 offset;
		public Vector3 scale;
		public bool useClear;
		public float clearTime;

		public GameObject frameObject;
		public VectorLine line;
		public Material material;

		public string id;
	}

	public TextAsset lineData;
	public Material lineMaterial;

	public bool playOnStart;
	public bool generateFrames;
	public int numberOfFrames;
	public bool useConstantTime;
	public bool useConstantClearTime;
	public bool scaleLineWidth;
	public bool useConstantOffset;
	public Vector3 constantOffset = new Vector3 (0f, 0f, 0f);
	public bool useConstantScale;
	public bool useLinearScale;
	public Vector3 constantScale = new Vector3( 0f, 0f, 0f );
	public bool loopOnShowComplete;
	public bool loopOnClearComplete;
	public bool updateEachFrame;

	public float constantTime = 0.1f;
	public float constantClearTime = 0.1f;
	public float lineWidth = 1.0f;
	public float lineWidthScale = 1.1f;

	public Frame[] frames;
	public Color[] colors;

	bool firstFrame = true;
	bool allLinesCleared = false;

	// Use this for initialization
	void Start () {
		if (generateFrames) {
			// Generated frames start empty and are filled in by BuildFrames; otherwise the frames
			// set in the inspector are used.
			frames = new Frame[numberOfFrames];
		}

		BuildFrames ();

		if (playOnStart) {
			Play ();
		}
	}

	void FixedUpdate ()
	{
		if ( firstFrame ) {
			firstFrame = false;
			FirstFrame ();
		}
	}

	void Update ()
	{
		if ( updateEachFrame ) {
			foreach ( Frame frame in frames ) {
				if (frame.line.active) {
					Vector.DrawLine3D( frame.line, frame.frameObject.transform );
				}
			} 
		}
	}

	void FirstFrame ()
	{

	}

	void BuildFrames ()
	{	
		Vector3[] newLinePoints = Vector.BytesToVector3Array (lineData.bytes);
		
		float timeCount = 0.0f;
		float widthCount = lineWidth;
		Vector3 offsetCount = Vector3.zero;
		Vector3 scaleCount = Vector3.one;

		for (int i = 0; i < frames.Length; i++) {
			if (generateFrames) {
				frames [i] = new Frame ();
			}
			frames [i].frameObject = new GameObject ();
			frames [i].frameObject.transform.position = transform.position;
			frames [i].frameObject.transform.parent = transform;
			// Setup values
			if (useConstantTime) {
				// Show times step by constantTime: with 0.1, frames show at 0, 0.1, 0.2 and so on.
				frames [i].time = timeCount;
				timeCount += constantTime;
			}

			if (useConstantClearTime) {
				frames [i].useClear = true;
				// The clear time is measured from the start of Play, so each frame stays visible
				// for constantClearTime.
				frames [i].clearTime = frames [i].time + constantClearTime;
				}

			if (useConstantOffset) {
				frames [i].offset = offsetCount;
				offsetCount += constantOffset;
			}

			if (useConstantScale) {
				if (useLinearScale) {
					frames [i].scale = Vector3.one;
					// Linear scaling adds (constantScale - 1) per index: with constantScale.x 1.5,
					// frame 2 gets x = 1 + 0.5 * 2 = 2.
					frames [i].scale.x += (constantScale.x - 1) * i;
					frames [i].scale.y += (constantScale.y - 1) * i;
					frames [i].scale.z += (constantScale.z - 1) * i;
				} else {
					// Geometric scaling multiplies at each step: with constantScale.x 2, frames
					// get x of 1, 2, 4.
					frames [i].scale = scaleCount;

					scaleCount.x *= constantScale.x;
					scaleCount.y *= constantScale.y;
					scaleCount.z *= constantScale.z;
				}
			}

			if (scaleLineWidth) {
				// Width grows before it is assigned, so even the first frame gets lineWidth times
				// lineWidthScale: 1.0 * 1.1 = 1.1.
				widthCount *= lineWidthScale;
			}
			frames [i].lineWidth = widthCount;

			frames [i].frameObject.transform.localPosition += frames[i].offset;
			frames [i].frameObject.transform.localScale += frames[i].scale;

			// Setup line

			frames [i].material = Instantiate (lineMaterial) as Material;
			// colors needs an entry for every frame, indexed by frame position.
			frames [i].material.color = colors[i];
			frames [i].line = new VectorLine (frames[i].id, newLinePoints, frames[i].material, frames[i].lineWidth);
		}
	}

	void ClearLine ()
	{
		foreach (Frame frame in frames) {
			Vector.DestroyLine( ref frame.line );
		}
		
		allLinesCleared = true;
		// allLinesCleared stays set, so coroutines started by any later Play skip their lines.
		StopAllCoroutines ();
	}


	void Play ()
	{
		// Tells other components on this object that playback is starting; a missing receiver is
		// allowed.
		SendMessage ("VectorOffsetAnimationPlay", SendMessageOptions.DontRequireReceiver);
		for (int i = 0; i < frames.Length; i ++) {
			Frame frame = frames [i];

			StartCoroutine (ShowFrame (i));

			if (frame.useClear) {
				StartCoroutine (ClearFrame (i));
			}
		}
	}

	IEnumerator ShowFrame (int theFrameIndex)
	{
		Frame currentFrame = frames [theFrameIndex];
		yield return new WaitForSeconds (currentFrame.time);
		
		if (!allLinesCleared) {
			currentFrame.line.active = true;
			Vector.DrawLine3D( currentFrame.line, currentFrame.frameObject.transform );
			
			// Only the highest index triggers the loop, which assumes it is also the last frame to
			// show, as constant times make it.
			if (theFrameIndex == frames.Length - 1 && loopOnShowComplete) {
				Play ();
			}
		}
	}

	IEnumerator ClearFrame (int theFrameIndex)
	{
		Frame currentFrame = frames [theFrameIndex];
		yield return new WaitForSeconds (currentFrame.clearTime);
		
		if (!allLinesCleared) {
			currentFrame.line.active = false;
			if (theFrameIndex == frames.Length - 1 && loopOnClearComplete) {
				Play ();
			}
		}
	}
}
