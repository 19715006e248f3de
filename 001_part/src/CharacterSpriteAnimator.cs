/*
 * Plays idle or run clips on the character's exSpriteAnimation and records the matching state.
 * Start must run first to find the Input Director and the animation component; IsStill and
 * IsWalking play a clip and set the state, while IsJumping and IsDoubleJumping only set the state.
 */
using UnityEngine;

public class CharacterSpriteAnimator : MonoBehaviour {
	public GameObject character;
	public string idleName;
	public string runName;
	private enum State{Still, Walking, Running, Jumping, DoubleJumping, InAir, RightWallSlide, LeftWallSlide , RightWallJumping, LeftWallJumping};

	///private
	private exSpriteAnimation spriteAnimation;
	private InputDirector inputDirector;
	private State state;
	// Use this for initialization
	void Start () {
		//get the other scripts
		inputDirector = GameObject.Find("Input Director").GetComponent<InputDirector>();
		spriteAnimation = character.GetComponent<exSpriteAnimation>();		
	}
	
	// Update is called once per frame
	void Update () {
			if(inputDirector.GetAxisRaw("Horizontal") != 0)
			{
			}
	}

	void IsStill()
	{
		spriteAnimation.Play(idleName);
		state = State.Still;
	}
	
	void IsWalking()
	{
		spriteAnimation.Play(runName);
		state = State.Walking;			
	}
	
	void IsJumping()
	{
		state = State.Jumping;
	}
	
	void IsDoubleJumping()
	{
		state = State.DoubleJumping;
	}//end IsDoubleJumping()

	void IsInAir()
	{
	}
}
