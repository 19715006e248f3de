/*
 * A platform that, once it gets Crumble, waits crumbleDelay seconds, plays fallAudio and then
 * sinks at fallSpeed. Below y -5 it deactivates itself and its children. Reset restores the start
 * position and clears both flags.
 */
using UnityEngine;
using System.Collections;

public class PlatformCrumbling : MonoBehaviour
{
	public AudioClip fallAudio;
	
	bool isFalling;
	bool isCrumbling;
	
	Vector3 initialPosition;
	
	public float crumbleDelay = 0.1f;
	public float fallSpeed = 5.0f;
	
	float fallVolume = 0.25f;
	
	bool firstFrame = true;
	
	
	void Start ()
	{
		initialPosition = transform.position;
	}
	
	void Update ()
	{
		if (firstFrame)
		{
			// Announces itself once to the Add Dynamic Object listeners, with this object as the
			// argument.
			Messenger<GameObject>.Broadcast("Add Dynamic Object", gameObject);
			firstFrame = false;
		}
	
		if (isFalling)
		{
			// Translate moves along the object's own local y axis.
			transform.Translate(new Vector3(0, -fallSpeed*Time.deltaTime, 0));	
		}
		
		if (transform.position.y < -5.0f)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void Crumble()
	{
		// Only starts falling if not already falling or about to.
		if (!isFalling && !isCrumbling)
		{
			isCrumbling = true;
			StartCoroutine(FallOn());
		}
	}
	
	IEnumerator FallOn()
	{
		yield return new WaitForSeconds(crumbleDelay);
		
		audio.volume = fallVolume;
		audio.pitch = 1.0f;
		audio.PlayOneShot(fallAudio);
	
		isFalling = true;
	}
	
	void Reset()
	{
		gameObject.SetActiveRecursively(true);
		
		transform.position = initialPosition;
		
		isFalling = false;
		isCrumbling = false;
	}
}
