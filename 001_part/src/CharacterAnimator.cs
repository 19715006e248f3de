/*
 * Crossfades the character's animations and plays jump sounds when its state methods are called,
 * storing the new state so that the next transition can depend on it. Start needs an object named
 * "Input Director" and speeds up the idle, walk and double jump clips.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour {
	
	private enum State { Still, Walking, Running, Jumping, DoubleJumping, InAir, RightWallSlide, LeftWallSlide, RightWallJumping, LeftWallJumping };
	
	public GameObject character;
	
	public AudioClip jumpSound;
	public AudioClip doubleJumpSound;
	
	private State state;
	
	private InputDirector inputDirector;
	
	// Use this for initialization
	private void Start () {
		inputDirector = GameObject.Find("Input Director").GetComponent<InputDirector>();
		
		character.animation["idle"].speed = 0.7f;
		character.animation["walk"].speed = 2f;
		character.animation["double jump"].speed = 2f;
	}
	
	// Update is called once per frame
	private void Update () {
		inputDirector.GetAxisRaw("Horizontal");
	}
	
	
	//Basic states (the ones that don't break)
	private void IsStill() {
		// When leaving a double jump, a 0.01 second fade snaps straight to idle instead of
		// blending for 0.2 seconds.
		if(state == State.DoubleJumping) {
			character.animation.CrossFade("idle", 0.01f);
		} else {
			character.animation.CrossFade("idle", 0.2f);
		}
		state = State.Still;
	}
	
	private void IsWalking() {
		if(state == State.DoubleJumping) {
			character.animation.CrossFade("walk", 0.01f);
		} else {
			character.animation.CrossFade("walk", 0.1f);
		}
		state = State.Walking;
	}

	private void IsJumping() {
		character.animation.CrossFade("jump", 0.2f);
		state = State.Jumping;
		audio.volume = 0.5f;
		audio.pitch = 1.0f;
		audio.PlayOneShot(jumpSound);
	}

	private void IsDoubleJumping() {
		character.animation.CrossFade("double jump", 0.2f);
		state = State.DoubleJumping;
		// Lower volume and pitch set the double jump apart from the plain jump on the same
		// AudioSource.
		audio.volume = 0.4f;
		audio.pitch = 0.7f;
		audio.PlayOneShot(doubleJumpSound);
	}

	private void IsInAir() {
		// The fall clip is skipped during a double jump so that it can finish; state is left
		// unchanged here.
		if(state != State.DoubleJumping) {
			character.animation.CrossFade("fall", 0.2f);
		}
	}
}
