/*
 * Carries one damage amount, set once when the object is built.
 */
using UnityEngine;

public class BulletHit {
	public int damage;
	
	public BulletHit(int theDamage) {
		damage = theDamage;
	}
}
