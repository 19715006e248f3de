/*
 * Runs a repeating charge-and-fire cycle. Update starts it once, after startDelay. ChargeWeapon
 * plays a sound, switches the indicator line to the charged material and schedules ShootWeapon
 * after fireDelay. ShootWeapon restores the uncharged material, fires the weapon by message and
 * schedules the next charge after chargeTime.
 */
using UnityEngine;
using System.Collections;

public class Shooter : MonoBehaviour
{
	public GameObject weapon;
	
	/// <summary>
	/// Sent to the weapon through SetShotDirection before every Fire, replacing whatever direction
	/// the weapon held.
	/// </summary>
	public Vector3 shotDirection = Vector3.one;
	public float chargeTime = 1f;
	public float fireDelay = 0.5f;
	public float startDelay;

	public GameObject chargeVectorObject;
	public Material chargeMaterial;
	public Material unchargedMaterial;
	public AudioClip chargeSound;
	public AudioClip fireSound;

	public float chargeVolume = 1f;
	public float fireVolume = 1f;

	VectorObject chargeVector;

	bool firstFrame = true;

	void Start ()
	{
		chargeVector = chargeVectorObject.GetComponent <VectorObject>();	
	}
	
	void Update ()
	{
		if (firstFrame) {
			StartCoroutine (ChargeWeapon (startDelay));
			firstFrame = false;
		}
	}
	
	IEnumerator ChargeWeapon (float theDelay)
	{
		yield return new WaitForSeconds (theDelay);
		if ( Camera.main.IsOnScreenExpanded( transform.position, 0.25f ) ) {	// Only play the charge sound while in camera view
			audio.volume = chargeVolume;
			audio.PlayOneShot (chargeSound);
		}
		
		// Started before the material swap, so the fire countdown begins as soon as charging does;
		// each coroutine schedules the other, which keeps the cycle running.
		StartCoroutine (ShootWeapon (fireDelay));
		
		chargeVector.lineMaterial = chargeMaterial;
		chargeVector.RebuildLine ();
	}
	
	IEnumerator ShootWeapon (float theDelay)
	{
		yield return new WaitForSeconds (theDelay);

		chargeVector.lineMaterial = unchargedMaterial;
		chargeVector.RebuildLine ();

		if ( Camera.main.IsOnScreenExpanded( transform.position, 0.1f ) ) {	// Only fire while in camera view
			audio.volume = fireVolume;
			audio.PlayOneShot(fireSound);
			weapon.SendMessage ("SetShotDirection", shotDirection);
			weapon.SendMessage ("Fire");
		}
		// With the defaults, shots come fireDelay plus chargeTime apart: 0.5 + 1 = 1.5 seconds.
		StartCoroutine (ChargeWeapon (chargeTime));
	}
}
