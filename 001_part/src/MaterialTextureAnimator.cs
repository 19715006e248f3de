/*
 * Swaps the main texture of the renderer's material through the frames of named animations set in
 * the inspector. Start loads the default animation's rate and loop flag but shows no texture yet,
 * Update counts down each frame's time, Play jumps to a named animation's first frame, and
 * SetFrame applies a texture and stores its index.
 */
using System;
using UnityEngine;

public class MaterialTextureAnimator : MonoBehaviour {
 
 	// ANIMATIONS
	[Serializable]
	public class Animation {
		public string name;
		public Texture2D[] frames;
		public bool loop;
		public float framesPerSecond = 6f;
		
		public Animation(){}
	}

	// SETTINGS 

	public bool useSharedMaterial = false;
	public int defaultAnimation = 0;
	public bool playOnStart = false;	
	public bool constantNumberOfPoints = false;
	
	public Animation[] animations;
	
 	// LOCAL 

 	private bool animationIsOn;
 	private int currentAnimation;
 	private int currentFrame;	
 	private float currentFPS = 6f;
 	private bool loop;
	private float timeUntilNextFrame;
	
	// INIT 

	void Start () {
		animationIsOn = playOnStart;
		currentAnimation = defaultAnimation;
		currentFrame = 0;
		currentFPS = animations[defaultAnimation].framesPerSecond;
		loop = animations[defaultAnimation].loop;
		// A framesPerSecond of 0 makes this float division give infinity, so the countdown never
		// expires and the frame never advances.
		timeUntilNextFrame = 1/currentFPS;
	}
	
	// UPADTE 
	
	void Update () {
		if (! animationIsOn) return;
		
		timeUntilNextFrame -= Time.deltaTime;
		if (timeUntilNextFrame <= 0) {
			// The leftover negative time is discarded, so a slow frame delays the animation
			// instead of skipping frames.
			timeUntilNextFrame = 1/currentFPS;
			int nextFrame = currentFrame+1; // next frame
			// Past the last index the animation wraps to frame 0 if looping, otherwise it stops
			// and keeps showing the last texture.
			if (nextFrame < animations[currentAnimation].frames.Length) {
				SetFrame(currentAnimation, nextFrame);
			} else if (loop) {
				nextFrame = 0;
				SetFrame(currentAnimation, nextFrame);
			} else animationIsOn = false;
		}
	}

	// METHODS 

 	// PLAY THE ANIMATION GIVEN THE NAME 
 
 	public void Play(string theAnimationName) {
 		for (int i = 0; i < animations.Length; i++) {
 			Animation thisAnimation = animations[i];
 			if (thisAnimation.name == theAnimationName) {
 				animationIsOn = true;
 				currentAnimation = i;
 				currentFrame = 0;
		 		currentFPS = thisAnimation.framesPerSecond;
 				loop = thisAnimation.loop;
				timeUntilNextFrame = 1/currentFPS;
 				SetFrame(i,0);
 				break;
 			}
 		}
 	}
 	
 	// SET THE FRAME AT ANY TIME 
 
 	void SetFrame(int theAnimation, int theFrame) {
 		if (useSharedMaterial) {
 			// The shared material is the one asset used by every renderer that references it, so
 			// all of them change, while material gives this renderer its own copy.
 			renderer.sharedMaterial.mainTexture = animations[theAnimation].frames[theFrame];
 		} else {
 			renderer.material.mainTexture = animations[theAnimation].frames[theFrame];
 		}
 		
 		currentFrame = theFrame;
 	}
}
