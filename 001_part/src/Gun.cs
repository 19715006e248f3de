/*
 * Fires bullets from a fixed-size pool. Fire takes the recycler's next free bullet, sets this gun
 * as its shooter and launches it along shotDirection, and bullets come back through RecycleBullet.
 */
using UnityEngine;

public class Gun : Weapon {
	public GameObject bulletPrefab;
	public int numberOfBulletsToInstantiate = 10;

	protected Vector3 shotDirection;

	ObjectRecycler bulletRecycler;

	protected override void CustomStart ()
	{
		bulletRecycler = new ObjectRecycler (bulletPrefab, numberOfBulletsToInstantiate);
		// Defaults to firing right. LookLeft and LookRight change only x, so a y or z set through
		// SetShotDirection stays.
		shotDirection = new Vector3 (1f, 0f, 0f);
	}
	protected override void CustomUpdate ()
	{

	}
	public override void Fire ()
	{
		GameObject thisBullet = bulletRecycler.nextFree;
		thisBullet.SendMessage ("SetShooter", gameObject);
		thisBullet.SendMessage ("WasShot", shotDirection);
	}

	public virtual void RecycleBullet (GameObject theBullet)
	{
		bulletRecycler.freeObject (theBullet);
	}
	
	protected virtual void LookLeft ()
	{
		shotDirection.x = -1f;
	}
	
	protected virtual void LookRight ()
	{
		shotDirection.x = 1f;
	}

	protected virtual void SetShotDirection ( Vector3 theDirection )
	{
		shotDirection = theDirection;
	}
}
