/*
 * Skull hazard that starts moving sideways once the player enters its trigger. It moves by
 * fallSpeed along its own x axis each second. In a level that is not marked as individual, it
 * deactivates itself after moving more than 32 units left of its starting x.
 */
using UnityEngine;

public class FlyingSkull : MonoBehaviour
{
    public float fallSpeed;
    private bool canFall = false;
    private float startX;
    private LevelDirector levelDirector;
    
	
	void Start ()
    {
	    startX = transform.position.x;
        levelDirector = GameObject.Find("Level Director").GetComponent<LevelDirector>(); 
	}
    
    void OnDisable ()
    {
        canFall = false;
    }
	
	void Update ()
    {
	    if (canFall)
        {
            transform.Translate(fallSpeed * Time.deltaTime, 0, 0);
        }
        // Example: with startX = 50, the skull is switched off once x drops below 18, unless
        // levelDirector.isIndividualLevel is true.
        if (transform.position.x < startX - 32.0f && !levelDirector.isIndividualLevel)
        {
            gameObject.SetActiveRecursively(false);
        }
	}
    
    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.CompareTag("player trigger")) // hit player
        {
            canFall = true;
        }
    }
}
