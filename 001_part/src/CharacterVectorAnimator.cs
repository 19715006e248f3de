/*
 * Plays the same named clip on a set of VectorAnimation components together and sounds jump,
 * double-jump and landing clips through the object's audio source. Start builds vectorAnimations
 * in step with characterObjects, so it must run before any state method. The state methods compare
 * the previous state with the new one, for example to decide on the landing sound, and then store
 * the new state. Kill sets isDead, after which IsStill, IsWalking, IsJumping and IsInAir return at
 * once, while IsDoubleJumping does not check it.
 */
using UnityEngine;

public class CharacterVectorAnimator : MonoBehaviour {

	public  GameObject[] characterObjects;
	public string idleName = "Idle";
	public string walkName ="Walk";
	public string jumpName = "Jump";
	public string fallName = "Fall";
	public string doubleJumpName = "Double Jump";
	public string killName = "Kill";
	public AudioClip jumpSound;
	public AudioClip doubleJumpSound;
	public AudioClip landSound;
	//landing volume
	public float landVolume;

	private VectorAnimation[] vectorAnimations;

	///private
	private enum State{Still, Walking, Running, Jumping, DoubleJumping, InAir, RightWallSlide, LeftWallSlide , RightWallJumping, LeftWallJumping};
	private InputDirector inputDirector;
	private State state;
	//boolean if dead
	private bool isDead;
	// Use this for initialization
	void Start () {
		//get the other scripts
		inputDirector = GameObject.Find("Input Director").GetComponent<InputDirector>();
		//init the vector anim
		vectorAnimations = new VectorAnimation[characterObjects.Length];
			// One entry per character object at the same index; an object without a
			// VectorAnimation leaves null in its slot.
			for(int i = 0; i < characterObjects.Length; i++)
			{
				vectorAnimations[i] = characterObjects[i].GetComponent<VectorAnimation>();
			}
	}
	
	// Update is called once per frame
	void Update () {
		if(inputDirector.GetAxisRaw("Horizontal") != 0)
		{
		}
	}

	void IsStill()
	{
		if(isDead){
			return;
		}
		// The landing sound plays only when coming from an airborne state, for example InAir to
		// Still, and not Walking to Still.
		if(state == State.InAir || state == State.Jumping || state == State.DoubleJumping){
			audio.volume = landVolume;
			audio.PlayOneShot(landSound);
		}
		foreach (VectorAnimation anim in vectorAnimations)
		{
			anim.Play(idleName);
		}
		
		state = State.Still;
	}//end IsStill
	
	void IsWalking()
	{
		if(isDead){
			return;
		}
		if(state == State.InAir || state == State.Jumping || state == State.DoubleJumping){
			audio.volume = landVolume;
			audio.PlayOneShot(landSound);
		}
		foreach (VectorAnimation anim in vectorAnimations)
		{
			anim.Play(walkName);
		}
		
		state = State.Walking;
	}//end IsWalking
	
	void IsJumping()
	{
		if(isDead){
			return;
		}
		foreach (VectorAnimation anim in vectorAnimations)
		{
			anim.Play(jumpName);
		}
		
		state = State.Jumping;
		audio.volume = 0.5f;
		audio.pitch = 1.0f;
		audio.PlayOneShot(jumpSound);
	}
	
	void IsDoubleJumping()
	{
		foreach (VectorAnimation anim in vectorAnimations)
		{
			anim.Play(doubleJumpName);
		}
		
		state = State.DoubleJumping;
		audio.volume = 0.4f;
		audio.pitch = 0.7f;
		audio.PlayOneShot(doubleJumpSound);
	}//end IsDoubleJumping()
	
	void IsInAir()
	{
		if(isDead){
			return;
		}
		// The double-jump clip is kept while falling, but the state still becomes InAir, so the
		// next IsInAir call plays the fall clip.
		if(state != State.DoubleJumping){
			foreach (VectorAnimation anim in vectorAnimations)
			{
				anim.Play(fallName);
			}
		}
		state = State.InAir;
	}
	
	void Kill()
	{
		foreach (VectorAnimation anim in vectorAnimations)
		{
			anim.DontShowLine();
		}
		isDead = true;
	}
}//end class
